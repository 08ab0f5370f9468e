/*
 * Holds the game's fixed configuration: per-store keys and identifiers for ad, analytics and
 * social services on iOS, Android and Amazon, house-ad addresses for each platform, two Amazon
 * build switches, and three tables of in-app products, leaderboards and achievements. The class
 * has no methods, so all behaviour lives in whatever code reads these members. Most values are
 * const and are copied into calling code when it compiles. The tables and a few strings are static
 * fields that are set once, before the first static field is read, and can still be changed at
 * runtime. Each table entry pairs one logical name with a separate ID for each store.
 */
using UnityEngine;
using System;

/// <summary>
/// Every member is static or const, so callers reach them through the type name, and no instance is
/// needed for any of them.
/// </summary>
public class AVAppConstants
{
		// FOR GENERAL USE
		public static int PreferredPicSize = 64;
		/// <summary>
		/// Also static rather than const, so the string is read from this field on each access and
		/// can be replaced while the game runs. The fixed-name constants in this class cannot be
		/// replaced that way.
		/// </summary>
		public static string BITLY_LINK = "http://torriro.example/a/redirect/Pet_Run";

		/// <summary>
		/// Const strings such as this one are copied into every assembly that reads them at compile
		/// time. Changing the value therefore means rebuilding all of that code, not only this
		/// class.
		/// </summary>
		public const string FacebookAppID = "YOUR_FACEBOOK_APP_ID";
		/// <summary>
		/// This is the one shared name string in the general section, and no platform-specific
		/// version of it appears in the class.
		/// </summary>
		public const string appReferralName = "Pet Run";

		// FOR iOS
		
		public const string iOSAppId = "YOUR_IOS_APP_ID";

		/// <summary>
		/// Each platform block keeps the banner key and the interstitial key as two separate
		/// constants. Code that shows one ad format must read the matching field for that format
		/// and for the store it runs on.
		/// </summary>
		public const string iOSAdMobKey = "YOUR_IOS_ADMOB_BANNER_ID";
		/// <summary>
		/// This is the iOS interstitial key, split across two lines. The same name pattern is
		/// repeated with Android and Amazon prefixes further down.
		/// </summary>
		public const string iOSAdMobInterstitialKey = 
				"YOUR_IOS_ADMOB_INTERSTITIAL_ID";

		/// <summary>
		/// This is the house-ad address for iOS. Android, Amazon, Windows, WP8 and web each have
		/// their own constant below, so a build reads only the one for its platform.
		/// </summary>
		public const string iOSHouseAdLink = "https://torriro.example/a/ad/56.xml/true";
		
		/// <summary>
		/// Each of the three mobile stores has its own analytics ID, and Amazon has a second one
		/// for the Underground variant. Reports from different stores therefore go to different
		/// IDs.
		/// </summary>
		public const string iOSGoogleAnalyticsId = "YOUR_IOS_GOOGLE_ANALYTICS_ID";
		
		/// <summary>
		/// The iOS name ends in Key while the Android counterpart ends in AppKey. Code that
		/// switches between the two must use both exact names.
		/// </summary>
		public const string iOSHeyZapKey = "YOUR_IOS_HEYZAP_KEY";

		/// <summary>
		/// This app key goes with the zone array on the next line. There is one app-key constant
		/// per store, and a separate one for Amazon Underground.
		/// </summary>
		public const string iOSAdColonyAppKey = "";
		/// <summary>
		/// This is a static array, not a const, so both the field and its elements can be changed
		/// at runtime. iOS and Android list two zones here, while each Amazon list holds a single
		/// zone.
		/// </summary>
		public static string[] iOSAdColonyZones = { "YOUR_IOS_ADCOLONY_ZONE_1", 
				"YOUR_IOS_ADCOLONY_ZONE_2" };

		/// <summary>
		/// This is the Unity Ads key for iOS builds. The zone name used with it is kept as a
		/// separate constant on the next line.
		/// </summary>
		public const string iOSUnityAdsKey = "YOUR_IOS_UNITY_ADS_KEY";
		/// <summary>
		/// This holds the same literal as AndroidUnityAdZoneKey. One rewarded-video zone name is
		/// therefore shared across iOS and Android, while the ads keys differ per platform.
		/// </summary>
		public const string iOSUnityAdZoneKey = "rewardedVideoZone";
		/// <summary>
		/// This is the Facebook ad ID for iOS. The Android build has its own value in
		/// AndroidFacebookAdID, and no Amazon version appears in this class.
		/// </summary>
		public const string iOSFacebookAdID = "YOUR_IOS_FACEBOOK_AD_ID";
		
			
		// FOR ANDROID

		public const string AndroidPackageName = "com.torriro.smashycity";
		/// <summary>
		/// This identifier is written with slashes between its segments rather than dots. It has to
		/// be kept in that form for any code that reads it.
		/// </summary>
		public const string AndroidPackageId = "com/torriro/testgame";
		
		/// <summary>
		/// This is the only static, non-const string in the Android block, so it alone there can be
		/// reassigned at runtime.
		/// </summary>
		public static string AndroidGooglePlayId = "YOUR_GOOGLE_PLAY_APP_ID";
		
		/// <summary>
		/// This is the Android banner key. It mirrors iOSAdMobKey, and the Amazon block has its own
		/// AmazonAdMobKey, so each store reads a separate banner key.
		/// </summary>
		public const string AndroidAdMobKey = "YOUR_ANDROID_ADMOB_BANNER_ID";
		/// <summary>
		/// This is the Android interstitial key, split across two lines like its iOS and Amazon
		/// counterparts.
		/// </summary>
		public const string AndroidAdMobInterstitialKey = 
				"YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";
		
		/// <summary>
		/// This is the house-ad address for Android. Amazon builds do not reuse it, because they
		/// have AmazonHouseAdLink.
		/// </summary>
		public const string AndroidHouseAdLink = "http://torriro.example/a/ad/57.xml/true";
		
		/// <summary>
		/// This analytics ID is for Android builds only. Amazon builds use AmazonGoogleAnalyticsId
		/// or AmazonUGGoogleAnalyticsId instead.
		/// </summary>
		public const string AndroidGoogleAnalyticsId = "YOUR_ANDROID_GOOGLE_ANALYTICS_ID";
		
		/// <summary>
		/// This is named AppKey here but Key on iOS. Code that picks a field per platform has to
		/// use both spellings.
		/// </summary>
		public const string AndroidHeyZapAppKey = "YOUR_ANDROID_HEYZAP_KEY";

		/// <summary>
		/// This is the Android AdColony app key. It pairs with the two-zone array that follows.
		/// </summary>
		public const string AndroidAdColonyAppKey = "";
		/// <summary>
		/// This is a static, mutable array of two zones, the same size as the iOS list.
		/// </summary>
		public static string[] AndroidAdColonyZones = { "YOUR_ANDROID_ADCOLONY_ZONE_1", 
				"YOUR_ANDROID_ADCOLONY_ZONE_2" };

		/// <summary>
		/// The zone key and the ads key are listed in the opposite order from the iOS block. The
		/// zone literal matches iOSUnityAdZoneKey.
		/// </summary>
		public const string AndroidUnityAdZoneKey = "rewardedVideoZone";
		/// <summary>
		/// This is the Unity Ads key for Android builds. It is paired with the shared zone name
		/// above.
		/// </summary>
		public const string AndroidUnityAdsKey = "YOUR_ANDROID_UNITY_ADS_KEY";
		
		
		/// <summary>
		/// This is the Android counterpart of iOSFacebookAdID.
		/// </summary>
		public const string AndroidFacebookAdID = "YOUR_ANDROID_FACEBOOK_AD_ID";
		
		// FOR AMAZON
	
		public const string AmazonPackageName = "com.torriro.smashycityamazon";
		/// <summary>
		/// The Amazon block repeats the banner and interstitial pair with its own values. No Unity
		/// Ads, HeyZap or Facebook ad constants are declared for Amazon here.
		/// </summary>
		public const string AmazonAdMobKey = "YOUR_AMAZON_ADMOB_BANNER_ID";
		/// <summary>
		/// This is the Amazon interstitial key, split over two lines like the iOS and Android ones.
		/// </summary>
		public const string AmazonAdMobInterstitialKey = 
				"YOUR_AMAZON_ADMOB_INTERSTITIAL_ID";
		
		/// <summary>
		/// This is the house-ad address for Amazon builds, separate from the iOS and Android
		/// addresses.
		/// </summary>
		public const string AmazonHouseAdLink = "http://torriro.example/a/ad/60.xml/true";
		
		/// <summary>
		/// This analytics ID is for the plain Amazon build. The Underground variant has
		/// AmazonUGGoogleAnalyticsId two lines further down.
		/// </summary>
		public const string AmazonGoogleAnalyticsId = "YOUR_AMAZON_GOOGLE_ANALYTICS_ID";
		
		/// <summary>
		/// This is the app key for the plain Amazon build. It pairs with AmazonAdColonyZones on the
		/// next line.
		/// </summary>
		public const string AmazonAdColonyAppKey = "YOUR_AMAZON_ADCOLONY_APP_KEY";
		/// <summary>
		/// This static array holds a single zone, unlike the two-zone lists for iOS and Android.
		/// Code that reads a fixed index above zero would go past its end.
		/// </summary>
		public static string[] AmazonAdColonyZones = { "YOUR_AMAZON_ADCOLONY_ZONE" };
		/// <summary>
		/// The UG-prefixed fields form a parallel set for Amazon Underground. They cover analytics,
		/// an AdColony app key and a zone list, matching the AmazonUGID column in InAppPurchases.
		/// </summary>
		public const string AmazonUGGoogleAnalyticsId = "YOUR_AMAZON_UG_GOOGLE_ANALYTICS_ID";
		/// <summary>
		/// This is the Underground app key, used with AmazonUGAdColonyZones on the next line.
		/// </summary>
		public const string AmazonUGAdColonyAppKey = "YOUR_AMAZON_ADCOLONY_APP_KEY";
		/// <summary>
		/// Like the plain Amazon list, this static array holds a single zone.
		/// </summary>
		public static string[] AmazonUGAdColonyZones = { "YOUR_AMAZON_UG_ADCOLONY_ZONE" };
	
		/// <summary>
		/// Windows gets only a house-ad address in this class. It has no ad-network, analytics or
		/// product IDs here.
		/// </summary>
		public const string WindowsHouseAdLink = "http://torriro.example/a/ad/23";

		/// <summary>
		/// WP8 likewise has only this house-ad address, and it is separate from the Windows one
		/// above.
		/// </summary>
		public const string WP8HouseAdLink = "http://torriro.example/a/ad/24";

		/// <summary>
		/// This is the house-ad address for web builds. It is the last of the per-platform house-ad
		/// constants.
		/// </summary>
		public const string WebAdLink = "http://torriro.example/a/ad/31";
		
		// Non definable compiling options
		public const bool CompileForAmazonAppStore = false;
		/// <summary>
		/// This flag and CompileForAmazonAppStore just above are both const bool, so an if on
		/// either is decided at compile time. The compiler flags the branch not taken as
		/// unreachable. With the values shown, the App Store flag is false and the Underground flag
		/// is true.
		/// </summary>
		public const bool CompileForAmazonUnderground = true;
		
		
		
		//////////////////////////////////
		/// IN APP BILLING CONSTANTS /////
		//////////////////////////////////

	public const string AndroidIapEncodedKey =
		"YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		

		/// <summary>
		/// Each entry maps a lowercase logical Name to one product ID per store: Android, iOS,
		/// Amazon and Amazon Underground. Every entry sets isConsumable false, Managed true and
		/// Price to the text BUY, and gives OnBought a lambda with an empty body. Up to and
		/// including the zombie entry, Android, iOS and Amazon share one ID and AmazonUGID adds a
		/// ug suffix. From the bear entry onward the pattern flips: AmazonID gets an amz suffix and
		/// AmazonUGID reuses the shared ID. The array is static and not readonly, so its order and
		/// contents can be changed at runtime.
		/// </summary>
		public static AVInAppID[] InAppPurchases = new[] {
			new AVInAppID 
			{
				// Name is the key that stays the same on all stores, while the four ID fields
				// carry the per-store strings. In this entry, AndroidID, iOSID and AmazonID are
				// identical and only AmazonUGID differs, by its ug suffix.
				Name = "smashycitylizardgreen",
				AndroidID = "com.torriro.smashycity.store.lizardgreen", 
				iOSID = "com.torriro.smashycity.store.lizardgreen",
				AmazonID = "com.torriro.smashycity.store.lizardgreen",
				AmazonUGID = "com.torriro.smashycity.store.lizardgreenug",
				Display = "Claire the Lizard",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitywolfblue",
				AndroidID = "com.torriro.smashycity.store.wolfblue", 
				iOSID = "com.torriro.smashycity.store.wolfblue",
				AmazonID = "com.torriro.smashycity.store.wolfblue",
				AmazonUGID = "com.torriro.smashycity.store.wolfblueug",
				Display = "Harry the Wolf",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},

			new AVInAppID 
			{
				Name = "smashycityblob",
				AndroidID = "com.torriro.smashycity.store.blob", 
				iOSID = "com.torriro.smashycity.store.blob",
				AmazonID = "com.torriro.smashycity.store.blob",
				AmazonUGID = "com.torriro.smashycity.store.blobug",
				Display = "Bob the Blob",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitygolem",
				AndroidID = "com.torriro.smashycity.store.golem", 
				iOSID = "com.torriro.smashycity.store.golem",
				AmazonID = "com.torriro.smashycity.store.golem",
				AmazonUGID = "com.torriro.smashycity.store.golemug",
				Display = "Sylvester the Golem",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityshrimp",
				AndroidID = "com.torriro.smashycity.store.shrimp", 
				iOSID = "com.torriro.smashycity.store.shrimp",
				AmazonID = "com.torriro.smashycity.store.shrimp",
				AmazonUGID = "com.torriro.smashycity.store.shrimpug",
				Display = "Gary the Lobster",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityaligatorgreen",
				AndroidID = "com.torriro.smashycity.store.aligatorgreen", 
				iOSID = "com.torriro.smashycity.store.aligatorgreen",
				AmazonID = "com.torriro.smashycity.store.aligatorgreen",
				AmazonUGID = "com.torriro.smashycity.store.aligatorgreenug",
				Display = "Alison the Alligator",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityplant",
				AndroidID = "com.torriro.smashycity.store.plant", 
				iOSID = "com.torriro.smashycity.store.plant",
				AmazonID = "com.torriro.smashycity.store.plant",
				AmazonUGID = "com.torriro.smashycity.store.plantug",
				Display = "Amy the Killer Plant",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitypenguin",
				AndroidID = "com.torriro.smashycity.store.penguin", 
				iOSID = "com.torriro.smashycity.store.penguin",
				AmazonID = "com.torriro.smashycity.store.penguin",
				AmazonUGID = "com.torriro.smashycity.store.penguinug",
				Display = "Patricia the Penguin",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitylizardred",
				AndroidID = "com.torriro.smashycity.store.lizardred", 
				iOSID = "com.torriro.smashycity.store.lizardred",
				AmazonID = "com.torriro.smashycity.store.lizardred",
				AmazonUGID = "com.torriro.smashycity.store.lizardredug",
				Display = "Sue the Lizard",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitybigfoot",
				AndroidID = "com.torriro.smashycity.store.bigfoot", 
				iOSID = "com.torriro.smashycity.store.bigfoot",
				AmazonID = "com.torriro.smashycity.store.bigfoot",
				AmazonUGID = "com.torriro.smashycity.store.bigfootug",
				Display = "Carl the Bigfoot",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityfrankenstein",
				AndroidID = "com.torriro.smashycity.store.frankenstein", 
				iOSID = "com.torriro.smashycity.store.frankenstein",
				AmazonID = "com.torriro.smashycity.store.frankenstein",
				AmazonUGID = "com.torriro.smashycity.store.frankensteinug",
				Display = "Franky the Monster",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityrobot",
				AndroidID = "com.torriro.smashycity.store.robot", 
				iOSID = "com.torriro.smashycity.store.robot",
				AmazonID = "com.torriro.smashycity.store.robot",
				AmazonUGID = "com.torriro.smashycity.store.robotug",
				Display = "Bit the Bot",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityalienpurple",
				AndroidID = "com.torriro.smashycity.store.alienpurple", 
				iOSID = "com.torriro.smashycity.store.alienpurple",
				AmazonID = "com.torriro.smashycity.store.alienpurple",
				AmazonUGID = "com.torriro.smashycity.store.alienpurpleug",
				Display = "Carrie the Alien",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitywolfgreen",
				AndroidID = "com.torriro.smashycity.store.wolfgreen", 
				iOSID = "com.torriro.smashycity.store.wolfgreen",
				AmazonID = "com.torriro.smashycity.store.wolfgreen",
				AmazonUGID = "com.torriro.smashycity.store.wolfgreenug",
				Display = "Jean the Wolf",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityspider",
				AndroidID = "com.torriro.smashycity.store.spider", 
				iOSID = "com.torriro.smashycity.store.spider",
				AmazonID = "com.torriro.smashycity.store.spider",
				AmazonUGID = "com.torriro.smashycity.store.spiderug",
				Display = "Wincey the Spider",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityaligatororange",
				AndroidID = "com.torriro.smashycity.store.aligatororange", 
				iOSID = "com.torriro.smashycity.store.aligatororange",
				AmazonID = "com.torriro.smashycity.store.aligatororange",
				AmazonUGID = "com.torriro.smashycity.store.aligatororangeug",
				Display = "Gaynor the Gator",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityalienyellow",
				AndroidID = "com.torriro.smashycity.store.alienyellow", 
				iOSID = "com.torriro.smashycity.store.alienyellow",
				AmazonID = "com.torriro.smashycity.store.alienyellow",
				AmazonUGID = "com.torriro.smashycity.store.alienyellowug",
				Display = "Veronica the Alien",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitykingdough",
				AndroidID = "com.torriro.smashycity.store.kingdough", 
				iOSID = "com.torriro.smashycity.store.kingdough",
				AmazonID = "com.torriro.smashycity.store.kingdough",
				AmazonUGID = "com.torriro.smashycity.store.kingdoughug",
				Display = "King Dough",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitygolempurple",
				AndroidID = "com.torriro.smashycity.store.golempurple", 
				iOSID = "com.torriro.smashycity.store.golempurple",
				AmazonID = "com.torriro.smashycity.store.golempurple",
				AmazonUGID = "com.torriro.smashycity.store.golempurpleug",
				Display = "Dwayne the Golem",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitymummy",
				AndroidID = "com.torriro.smashycity.store.mummy", 
				iOSID = "com.torriro.smashycity.store.mummy",
				AmazonID = "com.torriro.smashycity.store.mummy",
				AmazonUGID = "com.torriro.smashycity.store.mummyug",
				Display = "The Mummy",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityrhymes",
				AndroidID = "com.torriro.smashycity.store.rhymes", 
				iOSID = "com.torriro.smashycity.store.rhymes",
				AmazonID = "com.torriro.smashycity.store.rhymes",
				AmazonUGID = "com.torriro.smashycity.store.rhymesug",
				Display = "Rhymes the Robot",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityyeti",
				AndroidID = "com.torriro.smashycity.store.yeti", 
				iOSID = "com.torriro.smashycity.store.yeti",
				AmazonID = "com.torriro.smashycity.store.yeti",
				AmazonUGID = "com.torriro.smashycity.store.yetiug",
				Display = "Florence the Yeti",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityrabbit",
				AndroidID = "com.torriro.smashycity.store.rabbit", 
				iOSID = "com.torriro.smashycity.store.rabbit",
				AmazonID = "com.torriro.smashycity.store.rabbit",
				AmazonUGID = "com.torriro.smashycity.store.rabbitug",
				Display = "Monty the Rabbit",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityraptar",
				AndroidID = "com.torriro.smashycity.store.raptar", 
				iOSID = "com.torriro.smashycity.store.raptar",
				AmazonID = "com.torriro.smashycity.store.raptar",
				AmazonUGID = "com.torriro.smashycity.store.raptarug",
				Display = "Raptar",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityblingkong",
				AndroidID = "com.torriro.smashycity.store.blingkong", 
				iOSID = "com.torriro.smashycity.store.blingkong",
				AmazonID = "com.torriro.smashycity.store.blingkong",
				AmazonUGID = "com.torriro.smashycity.store.blingkongug",
				Display = "Bling Kong",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityufo",
				AndroidID = "com.torriro.smashycity.store.ufo", 
				iOSID = "com.torriro.smashycity.store.ufo",
				AmazonID = "com.torriro.smashycity.store.ufo",
				AmazonUGID = "com.torriro.smashycity.store.ufoug",
				Display = "UFO",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitymantis",
				AndroidID = "com.torriro.smashycity.store.mantis", 
				iOSID = "com.torriro.smashycity.store.mantis",
				AmazonID = "com.torriro.smashycity.store.mantis",
				AmazonUGID = "com.torriro.smashycity.store.mantisug",
				Display = "Mantis",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitymerman",
				AndroidID = "com.torriro.smashycity.store.merman", 
				iOSID = "com.torriro.smashycity.store.merman",
				AmazonID = "com.torriro.smashycity.store.merman",
				AmazonUGID = "com.torriro.smashycity.store.mermanug",
				Display = "Merman",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitykangaroo",
				AndroidID = "com.torriro.smashycity.store.kangaroo", 
				iOSID = "com.torriro.smashycity.store.kangaroo",
				AmazonID = "com.torriro.smashycity.store.kangaroo",
				AmazonUGID = "com.torriro.smashycity.store.kangarooug",
				Display = "Kangaroo",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityslime",
				AndroidID = "com.torriro.smashycity.store.slime", 
				iOSID = "com.torriro.smashycity.store.slime",
				AmazonID = "com.torriro.smashycity.store.slime",
				AmazonUGID = "com.torriro.smashycity.store.slimeug",
				Display = "Slime",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitydrill",
				AndroidID = "com.torriro.smashycity.store.drill", 
				iOSID = "com.torriro.smashycity.store.drill",
				AmazonID = "com.torriro.smashycity.store.drill",
				AmazonUGID = "com.torriro.smashycity.store.drillug",
				Display = "Drill",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitypuffin",
				AndroidID = "com.torriro.smashycity.store.puffin", 
				iOSID = "com.torriro.smashycity.store.puffin",
				AmazonID = "com.torriro.smashycity.store.puffin",
				AmazonUGID = "com.torriro.smashycity.store.puffinug",
				Display = "Puffin",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityscorpion",
				AndroidID = "com.torriro.smashycity.store.scorpion", 
				iOSID = "com.torriro.smashycity.store.scorpion",
				AmazonID = "com.torriro.smashycity.store.scorpion",
				AmazonUGID = "com.torriro.smashycity.store.scorpionug",
				Display = "Scorpion",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitytarantula",
				AndroidID = "com.torriro.smashycity.store.tarantula", 
				iOSID = "com.torriro.smashycity.store.tarantula",
				AmazonID = "com.torriro.smashycity.store.tarantula",
				AmazonUGID = "com.torriro.smashycity.store.tarantulaug",
				Display = "Tarantula",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityorangutang",
				AndroidID = "com.torriro.smashycity.store.orangutang", 
				iOSID = "com.torriro.smashycity.store.orangutang",
				AmazonID = "com.torriro.smashycity.store.orangutang",
				AmazonUGID = "com.torriro.smashycity.store.orangutangug",
				Display = "Orangutang",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycityzombie",
				AndroidID = "com.torriro.smashycity.store.zombie", 
				iOSID = "com.torriro.smashycity.store.zombie",
				AmazonID = "com.torriro.smashycity.store.zombie",
				AmazonUGID = "com.torriro.smashycity.store.zombieug",
				Display = "Zombie",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitybear",
				AndroidID = "com.torriro.smashycity.store.bear", 
				iOSID = "com.torriro.smashycity.store.bear",
				AmazonID = "com.torriro.smashycity.store.bearamz",
				AmazonUGID = "com.torriro.smashycity.store.bear",
				Display = "Bear",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityelephant",
				AndroidID = "com.torriro.smashycity.store.elephant", 
				iOSID = "com.torriro.smashycity.store.elephant",
				AmazonID = "com.torriro.smashycity.store.elephantamz",
				AmazonUGID = "com.torriro.smashycity.store.elephant",
				Display = "Elephant",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitysandworm",
				AndroidID = "com.torriro.smashycity.store.sandworm", 
				iOSID = "com.torriro.smashycity.store.sandworm",
				AmazonID = "com.torriro.smashycity.store.sandwormamz",
				AmazonUGID = "com.torriro.smashycity.store.sandworm",
				Display = "Sandworm",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityshark",
				AndroidID = "com.torriro.smashycity.store.shark", 
				iOSID = "com.torriro.smashycity.store.shark",
				AmazonID = "com.torriro.smashycity.store.sharkamz",
				AmazonUGID = "com.torriro.smashycity.store.shark",
				Display = "Shark",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityunicorn",
				AndroidID = "com.torriro.smashycity.store.unicorn", 
				iOSID = "com.torriro.smashycity.store.unicorn",
				AmazonID = "com.torriro.smashycity.store.unicornamz",
				AmazonUGID = "com.torriro.smashycity.store.unicorn",
				Display = "Unicorn",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityblackknight",
				AndroidID = "com.torriro.smashycity.store.blackknight", 
				iOSID = "com.torriro.smashycity.store.blackknight",
				AmazonID = "com.torriro.smashycity.store.blackknightamz",
				AmazonUGID = "com.torriro.smashycity.store.blackknight",
				Display = "Black Knight",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitymammoth",
				AndroidID = "com.torriro.smashycity.store.mamoth", 
				iOSID = "com.torriro.smashycity.store.mammoth",
				AmazonID = "com.torriro.smashycity.store.mammothamz",
				AmazonUGID = "com.torriro.smashycity.store.mammoth",
				Display = "Mammoth",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityzebra",
				AndroidID = "com.torriro.smashycity.store.zebra", 
				iOSID = "com.torriro.smashycity.store.zebra",
				AmazonID = "com.torriro.smashycity.store.zebraamz",
				AmazonUGID = "com.torriro.smashycity.store.zebra",
				Display = "Zebra",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitydemon",
				AndroidID = "com.torriro.smashycity.store.demon", 
				iOSID = "com.torriro.smashycity.store.demon",
				AmazonID = "com.torriro.smashycity.store.demonamz",
				AmazonUGID = "com.torriro.smashycity.store.demon",
				Display = "Demon",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitynutcracker",
				AndroidID = "com.torriro.smashycity.store.smashycitynutcracker", 
				iOSID = "com.torriro.smashycity.store.smashycitynutcracker",
				AmazonID = "com.torriro.smashycity.store.smashycitynutcrackeramz",
				AmazonUGID = "com.torriro.smashycity.store.smashycitynutcracker",
				Display = "Nutcracker",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitycaterpillar",
				AndroidID = "com.torriro.smashycity.store.caterpillar", 
				iOSID = "com.torriro.smashycity.store.caterpillar",
				AmazonID = "com.torriro.smashycity.store.caterpillaramz",
				AmazonUGID = "com.torriro.smashycity.store.caterpillar",
				Display = "Caterpillar",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycityeyeball",
				AndroidID = "com.torriro.smashycity.store.eyeball", 
				iOSID = "com.torriro.smashycity.store.eyeball",
				AmazonID = "com.torriro.smashycity.store.eyeballamz",
				AmazonUGID = "com.torriro.smashycity.store.eyeball",
				Display = "Eyeball",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}

			},

			new AVInAppID 
			{
				Name = "smashycitymudman",
				AndroidID = "com.torriro.smashycity.store.mudman", 
				iOSID = "com.torriro.smashycity.store.musman",
				AmazonID = "com.torriro.smashycity.store.mudmanamz",
				AmazonUGID = "com.torriro.smashycity.store.mudman",
				Display = "MudMan",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			},
				
			new AVInAppID 
			{
				Name = "smashycitypolarbear",
				AndroidID = "com.torriro.smashycity.store.polarbear", 
				iOSID = "com.torriro.smashycity.store.polarbear",
				AmazonID = "com.torriro.smashycity.store.polarbearamz",
				AmazonUGID = "com.torriro.smashycity.store.polarbear",
				Display = "Polar Bear",
				isConsumable = false,
				Managed = true,
				Price = "BUY",
				OnBought = () =>
				{ 
				}
			}

		};
	
		/// <summary>
		/// Each leaderboard has a display Name plus store IDs in two different forms. Android uses
		/// an opaque token, and iOS uses a dotted reverse-domain string. Both entries set AmazonID
		/// to String.Empty. The array is a static, non-readonly field like the product table.
		/// </summary>
		public static AVLeaderboardID[] LeaderboardArray = 
		{
			new AVLeaderboardID
			{
				// Unlike the lowercase keys in InAppPurchases, Name here is display text with
				// spaces and capitals. Any comparison against it must use the exact text, for
				// example Top Damage.
				Name = "Top Damage",
				// Android Leaderboard ID
				AndroidID = "CgkIvv_T2s0bEAIQAA",
				// IOS Leaderboard ID
				iOSID = "com.smashycity.leaderboards.topdamage",
				AmazonID = String.Empty
			},
			
			new AVLeaderboardID
			{
				Name = "Cows Abducted",
				// Android Leaderboard ID
				AndroidID = "CgkIvv_T2s0bEAIQEw",
				// IOS Leaderboard ID
				iOSID = "com.smashycity.leaderboards.cows",
				AmazonID = String.Empty
			}
		};
		
		/// <summary>
		/// The achievements fall into three groups: nine damage tiers of type GetPoints, three
		/// UnlockCharacters counts (4, 8 and 15), and five Smash types, each with a Goal of 1000.
		/// Goals rise within each group, and Goal is a float for every type, including whole-number
		/// counts. Each entry pairs an opaque Android token with a dotted iOS ID and sets AmazonID
		/// to String.Empty.
		/// </summary>
		public static AVAchievementID[] AchievementsArray = 
		{
			new AVAchievementID
			{
				// OneRun is true only for the first five damage tiers, from 5,000,000 to
				// 100,000,000; every later entry sets it false. Goal is a float, so 5e+6f stores
				// exactly 5,000,000, and each goal up to 5000e+6f (5,000,000,000) is stored
				// exactly. At 25000e+6f, float values are 2048 apart, so the stored Goal is
				// 24,999,999,488 rather than 25,000,000,000. Any comparison uses that stored
				// value.
				Name = "5,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQAg",
				iOSID = "com.torriro.smashycity.achievement.damage5000000",
				AmazonID = String.Empty,
				OneRun = true,
				Goal = 5e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "10,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQAw",
				iOSID = "com.torriro.smashycity.achievement.damage10000000",
				AmazonID = String.Empty,
				OneRun = true,
				Goal = 10e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "25,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQBA",
				iOSID = "com.torriro.smashycity.achievement.damage25000000",
				AmazonID = String.Empty,
				OneRun = true,
				Goal = 25e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "50,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQBQ",
				iOSID = "com.torriro.smashycity.achievement.damage50000000",
				AmazonID = String.Empty,
				OneRun = true,
				Goal = 50e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "100,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQBg",
				iOSID = "com.torriro.smashycity.achievement.damage100000000",
				AmazonID = String.Empty,
				OneRun = true,
				Goal = 100e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "500,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQBw",
				iOSID = "com.torriro.smashycity.achievement.damage500000000",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 500e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "1,000,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQCA",
				iOSID = "com.torriro.smashycity.achievement.damage1000000000",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "5,000,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQCQ",
				iOSID = "com.torriro.smashycity.achievement.damage5000000000",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 5000e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "25,000,000,000 damage",
				AndroidID = "CgkIvv_T2s0bEAIQCg",
				iOSID = "com.torriro.smashycity.achievement.damage25000000000",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 25000e+6f,
				Type = AVAchievementID.AchievementType.GetPoints
			},
			
			new AVAchievementID
			{
				Name = "4 characters",
				AndroidID = "CgkIvv_T2s0bEAIQCw",
				iOSID = "com.torriro.smashycity.achievement.4characters",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 4f,
				Type = AVAchievementID.AchievementType.UnlockCharacters
			},
			
			new AVAchievementID
			{
				Name = "8 characters",
				AndroidID = "CgkIvv_T2s0bEAIQDA",
				iOSID = "com.torriro.smashycity.achievement.8characters",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 8f,
				Type = AVAchievementID.AchievementType.UnlockCharacters
			},
			
			new AVAchievementID
			{
				Name = "15 characters",
				AndroidID = "CgkIvv_T2s0bEAIQDQ",
				iOSID = "com.torriro.smashycity.achievement.15characters",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 15f,
				Type = AVAchievementID.AchievementType.UnlockCharacters
			},
			
			new AVAchievementID
			{
				Name = "smash 1000 police cars",
				AndroidID = "CgkIvv_T2s0bEAIQDg",
				iOSID = "com.torriro.smashycity.achievement.smashpolicecars",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000f,
				Type = AVAchievementID.AchievementType.SmashPoliceCars
			},
			
			new AVAchievementID
			{
				Name = "smash 1000 swat vans",
				AndroidID = "CgkIvv_T2s0bEAIQDw",
				iOSID = "com.torriro.smashycity.achievement.smashswatvans",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000f,
				Type = AVAchievementID.AchievementType.SmashSwatVans
			},
			
			new AVAchievementID
			{
				Name = "smash 1000 tanks",
				AndroidID = "CgkIvv_T2s0bEAIQEA",
				iOSID = "com.torriro.smashycity.achievement.smashtanks",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000f,
				Type = AVAchievementID.AchievementType.SmashTanks
			},
			
			new AVAchievementID
			{
				Name = "smash 1000 helicopters",
				AndroidID = "CgkIvv_T2s0bEAIQEQ",
				iOSID = "com.torriro.smashycity.achievement.smashhelicopters",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000f,
				Type = AVAchievementID.AchievementType.SmashHelicopters
			},
			
			new AVAchievementID
			{
				Name = "smash 1000 ice cream trucks",
				AndroidID = "CgkIvv_T2s0bEAIQEg",
				iOSID = "com.torriro.smashycity.achievement.smashicecreamtrucks",
				AmazonID = String.Empty,
				OneRun = false,
				Goal = 1000f,
				Type = AVAchievementID.AchievementType.SmashIceCreamTrucks
			}

		};
		}
