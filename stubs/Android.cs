// Stand-in for Unity's bridge to the Android side (the game's activity, its ad and game-centre
// services are not here): a call to the activity is printed, and the ad strategy that the activity
// would answer is read from the environment variable GGTYPE (0 when unset). The activity's answers
// come back from the start program as messages to the object named "ADManager".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public T Call<T>(string methodName)
        {
            int.TryParse(Environment.GetEnvironmentVariable("GGTYPE"), out var ggtype);
            return (T)Convert.ChangeType(ggtype, typeof(T));
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();

        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("android: " + methodName + "(" + string.Join(", ", args) + ")");
    }
}
