/// <summary>
/// Answers of a rewarded video asked for with ADManager.showVideo(ADCallback, index); each gets
/// the index that was passed in. The caller of showVideo hands it in.
/// </summary>
public interface ADCallback
{
    void onVideoShow(int index);
    void onVideoComplete(int index);
    void onVideoFailed(int index);
    void onVideoClose(int index);
}
