// Stand-in: the namespaces of the Google Mobile Ads plugin, which Store.cs names and uses nothing of.
namespace GoogleMobileAds { }
namespace GoogleMobileAds.Api { }
