// Stand-in for the Google Mobile Ads plug-in's examples: the scripts only import the namespace.
namespace GoogleMobileAds.Examples { }
