/*
 * A static catalog of in-app purchase packages, held as in-memory lists of dictionaries and looked
 * up by type and index or by tag. Every public lookup goes through GetListToUseForGame, which uses
 * VPokerApp.getGame() and the package type to pick one list; entries come back wrapped in
 * JsonDictionary. Only the VideoPoker game has key, egg and bundle lists, and every other game
 * gets just the Blue credit list. When no list exists for a type, some methods return null or
 * zero, while the index-based getters index into it directly.
 */
using MiniJSON;
using System.Collections.Generic;
using pririto.storage;
using UnityEngine;
using Debug = UnityEngine.Debug;
// Manages all the different packages from the amounts to the prices as well as key and powerups packages
public class PackagesManager
{
    // Package type identifiers
    public const string CREDITS = "credits";
    /// <summary>
    /// Inside InferPackageKind, these strings are also matched as substrings of package tags.
    /// </summary>
    public const string KEYS    = "keys";
    public const string POWERUPS= "powerups";
    public const string EGGS    = "eggs";	
    public const string BUNDLES = "bundles";

    // Package index lookups for the vpoker game
    static Dictionary<string, int> VPokerCreditPackageIndices;
    static Dictionary<string, int> VPokerKeyPackageIndices;

    /// <summary>
    /// Each package entry has a "tag" that serves as its product id, a base "amount", a
    /// whole-number "bonus" percentage and a "price" stored as a string. The amounts and prices
    /// match CreditPackages, and only the tags differ.
    /// </summary>
    static List< Dictionary<string, object> > CreditPackagesBlue = new List<Dictionary<string, object>>
    {
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits1"}, {"amount", 1000}, {"bonus", 0}, {"price", "1.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits2"}, {"amount", 2500}, {"bonus", 0}, {"price", "4.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits3"}, {"amount", 5000}, {"bonus", 20}, {"price", "9.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits4"}, {"amount", 14000}, {"bonus", 25}, {"price", "19.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits5"}, {"amount", 50000}, {"bonus", 20}, {"price", "49.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits6"}, {"amount", 125000}, {"bonus", 20}, {"price", "99.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_blue_credits7"}, {"amount", 400000}, {"bonus", 25}, {"price", "199.99"}}
    };

    /// <summary>
    /// This is the credit list for the VideoPoker game, and unknown package types fall back to it
    /// as well.
    /// </summary>
    static List< Dictionary<string, object> > CreditPackages = new List< Dictionary<string, object> >
    {
        new Dictionary<string, object> {{"tag", "vpoker_credits1"}, {"amount", 1000}, {"bonus", 0}, {"price", "1.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits2"}, {"amount", 2500}, {"bonus", 0}, {"price", "4.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits3"}, {"amount", 5000}, {"bonus", 20}, {"price", "9.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits4"}, {"amount", 14000}, {"bonus", 25}, {"price", "19.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits5"}, {"amount", 50000}, {"bonus", 20}, {"price", "49.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits6"}, {"amount", 125000}, {"bonus", 20}, {"price", "99.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_credits7"}, {"amount", 400000}, {"bonus", 25}, {"price", "199.99"}}
    };
    /// <summary>
    /// Bundles have a different shape from the other entries: they are keyed by "id" rather than
    /// "tag", list their contents under a nested "rewards" map of type to count, and keep "price"
    /// as a double rather than a string.
    /// </summary>
    static List< Dictionary<string, object> > Bundles = new List< Dictionary<string, object> >
    {
        new Dictionary<string, object> {{"id", "vpoker_bundle1"}, {"rewards", new Dictionary<string, int> { {"credits", 100}, {"keys", 1}, {"powerups", 0}, {"eggs", 0}} }, {"price", 0.0}},
        new Dictionary<string, object> {{"id", "vpoker_bundle2"}, {"rewards", new Dictionary<string, int> { {"credits", 1000}, {"keys", 3}, {"powerups", 0}, {"eggs", 0}} }, {"price", 4.99}},
        new Dictionary<string, object> {{"id", "vpoker_bundle3"}, {"rewards", new Dictionary<string, int> { {"credits", 6000}, {"keys", 8}, {"powerups", 0}, {"eggs", 1}} }, {"price", 9.99}},
        new Dictionary<string, object> {{"id", "vpoker_bundle4"}, {"rewards", new Dictionary<string, int> { {"credits", 20000}, {"keys", 10}, {"powerups", 0}, {"eggs", 3}} }, {"price", 19.99}},
        new Dictionary<string, object> {{"id", "vpoker_bundle5"}, {"rewards", new Dictionary<string, int> { {"credits", 75000}, {"keys", 20}, {"powerups", 0}, {"eggs", 5}} }, {"price", 49.99}}
    };
    /// <summary>
    /// Keys use the same shape as the credit entries, so GetTotalAmountByPackage gives, for
    /// example, 30 keys at 10% bonus as 33.
    /// </summary>
    static List< Dictionary<string, object> > KeyPackages = new List< Dictionary<string, object> >
    {
        new Dictionary<string, object> {{"tag", "vpoker_keys1"}, {"amount", 11}, {"bonus", 0}, {"price", "4.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_keys2"}, {"amount", 30}, {"bonus", 10}, {"price", "9.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_keys3"}, {"amount", 55}, {"bonus", 20}, {"price", "19.99"}},
        new Dictionary<string, object> {{"tag", "vpoker_keys4"}, {"amount", 169}, {"bonus", 30}, {"price", "49.99"}}
    };
    static List< Dictionary<string, object> > EggPackages = new List< Dictionary<string, object> >
    {
        new Dictionary<string, object> {
			{"tag", "vpoker_eggs2"}, 
			{"amount", 3}, 
			{"bonus", 0}, 
			{"price", "4.99"}
		},
        new Dictionary<string, object> {
			{"tag", "vpoker_eggs3"}, 
			{"amount", 6}, 
			{"bonus", 0}, 
			{"price", "9.99"}
		},
        new Dictionary<string, object> {
			{"tag", "vpoker_eggs4"}, 
			{"amount", 12}, 
			{"bonus", 25}, 
			{"price", "19.99"}
		},
        new Dictionary<string, object> {
			{"tag", "vpoker_eggs5"}, 
			{"amount", 40}, 
			{"bonus", 25}, 
			{"price", "49.99"}
		}
    };

    static List< Dictionary<string, object> > PowerupPackages = new List< Dictionary<string, object> >
    {
        new Dictionary<string, object> {
			{"tag", "slots_powerups1"}, 
			{"amount", 10}, 
			{"bonus", 0}, 
			{"price", "1.99"}
		},
        new Dictionary<string, object> {
			{"tag", "slots_powerups2"}, 
			{"amount", 55}, 
			{"bonus", 0}, 
			{"price", "9.99"}
		},
        new Dictionary<string, object> {
			{"tag", "slots_powerups3"}, 
			{"amount", 100}, 
			{"bonus", 15}, 
			{"price", "19.99"}
		},
        new Dictionary<string, object> {
			{"tag", "slots_powerups4"}, 
			{"amount", 240}, 
			{"bonus", 25}, 
			{"price", "49.99"}
		},
        new Dictionary<string, object> {
			{"tag", "slots_powerups5"}, 
			{"amount", 480}, 
			{"bonus", 25}, 
			{"price", "99.99"}
		}
    };
    // Retrieve a specific bundle
    public static JsonDictionary GetBundleByIndex(int index) {
        // The index is used as given, and this only works where a bundle list exists, which means
        // the VideoPoker game.
        return new JsonDictionary(GetListToUseForGame(BUNDLES)[index]);
    }

    // Retrieve a specific bundle
    public static JsonDictionary GetBundleById(string bundleId) {
        List<Dictionary<string, object>> bundles = GetListToUseForGame(BUNDLES);

        foreach (var bundle in bundles)
        {
            // Bundles are matched on "id" because they have no "tag" entry.
            if (bundle["id"].ToString() == bundleId)
            {
                return new JsonDictionary(bundle);
            }
        }

        // A null return means no bundle has that id.
        return null;
    }
	
	// Returns the number of bundles
	public static int GetBundlesCount() {
		List<Dictionary<string, object>> bundles = GetListToUseForGame(BUNDLES);
		// Games without bundles get a null list, which is reported as zero bundles.
		if (bundles != null) {
			return bundles.Count;
		}
		return 0;
	}
	
    // Returns the right package list for the current game
    private static List<Dictionary<string, object>> GetListToUseForGame(string packageType) {
        // Every game other than VideoPoker uses the Blue lists, and those hold only credit packs.
        switch (VPokerApp.getGame()) {
            case VPokerApp.GameNames.VideoPoker:
                // The package type picks the list only after the game has been chosen.
                return GetListToUseForVPoker(packageType);
            default:
                return GetListToUseForVPokerBlue(packageType);
        }
    }

    // Returns the right package list for the V.Poker game
    private static List<Dictionary<string, object>> GetListToUseForVPoker(string packageType) {
        switch(packageType) {
            case KEYS: return KeyPackages;
            case POWERUPS: return null; //There is no powerup packages .. yat .. I know. .. lower your weapons!
            case EGGS: return EggPackages;
		    case BUNDLES: return Bundles;
            case CREDITS:
            // CREDITS falls through together with default, so any unrecognised type string gets
            // the credit list.
            default: return CreditPackages;
        }
    }

    // Returns the right package list for the Blue V.Poker game
    private static List<Dictionary<string, object>> GetListToUseForVPokerBlue(string packageType) {
        switch(packageType) {
            // The Blue games offer only credit packs, so every other type gives null here.
            case KEYS: return null;
            case POWERUPS: return null;
            case EGGS: return null;
		    case BUNDLES: return null;
            case CREDITS:
            default: return CreditPackagesBlue;

        }
    }
	
	public static int GetCreditsAmountByIndex(string packageType, int packageIndex) {
		var list = GetListToUseForGame(packageType);
		
		// Despite the name, this returns the bonus-inclusive total of the package at that index
		// for whatever type is passed. For example, credits at index 3 on VideoPoker give 14000 ×
		// 1.25 = 17500.
		return GetTotalAmountByPackage(list[packageIndex]);
	}	
    // Returns the sale price of the specified package based on index
    public static float GetSalePriceByIndex(string packageType, int index) {
        var list = GetListToUseForGame(packageType);

        // This reads the same "price" entry as GetPriceByIndex.
        return new JsonDictionary(list[index]).getFloat("price", 1f);
    }
	// Returns the sale price of the specified package based on index
	public static float GetPriceByIndex(string packageType, int index) {
        var list = GetListToUseForGame(packageType);

        return new JsonDictionary(list[index]).getFloat("price", 1f);
    }
	/// <summary>
	/// The entry is returned wrapped as it is, with no bonus applied.
	/// </summary>
	public static JsonDictionary GetPackageByIndex(string packageType, int index) {
		var list = GetListToUseForGame(packageType);

        return new JsonDictionary(list[index]);
	}
    // Returns the total amount of the specified package, bonus included
    public static int GetTotalAmountByPackage(System.Collections.IDictionary  thePack) {
        // This wraps the raw dictionary and hands it to the JsonDictionary overload.
        return GetTotalAmountByPackage(new JsonDictionary(thePack));
    }

    public static int GetTotalAmountByPackage(JsonDictionary  thePack) {
        // Bonus is a whole-number percentage, and the code turns it into a multiplier by writing
        // it after "1.". That only gives the intended value for 0 to 99.
        string tempStr = thePack.getString("bonus", "0");
        if (tempStr.Length == 1) {
            // Single digits are padded so that 5 becomes "1.05" and not "1.5". A bonus of 0
            // likewise becomes "1.00".
            tempStr = "0" + tempStr; 
        }
        // Parsing with the invariant culture keeps "." as the decimal separator on devices whose
        // locale uses a comma.
        float tempF = float.Parse("1." + tempStr, System.Globalization.CultureInfo.InvariantCulture);
        // Round is used rather than a plain cast so that a float product landing just under a
        // whole number is not cut down. For example, 5000 at 20% gives 5000 × 1.20, which is 6000.
        return (int)System.Math.Round(thePack.getInt("amount", 100) * tempF);
    }

    // Returns the id of the specified package based on index
    public static string GetIdByIndex(string packageType, int packageIndex) {
        var list = GetListToUseForGame(packageType);

        // The "tag" is the identifier used as the package's product id.
        return list[packageIndex]["tag"].ToString();
    }

    // Returns the list of package of the specified type
    public static System.Collections.IList GetPackages(string packageType) {
        // This exposes the typed list through the non-generic IList interface. It carries the same
        // null for unsupported types.
        return GetPackagesByType(packageType);
    }

    // Returns the list of packages for the requested package type
    public static List<JsonDictionary> GetPackagesByType(string packageType) {
        List<Dictionary<string, object>> packages = GetListToUseForGame(packageType);
        List<JsonDictionary> toReturn = new List<JsonDictionary>();

        // An unsupported type yields null, not an empty list, so callers must check for it.
        if (packages != null)
        {
            for (int i = 0; i < packages.Count; ++i)
            {
                // Each entry is wrapped as it is, with no copy of the underlying dictionary made
                // here.
                toReturn.Add(new JsonDictionary(packages[i]));
            }

            return toReturn;
        }

        return null;
    }
    // Returns a package for the specified id
    public static JsonDictionary GetPackageById(string packageId) {
        // The list to search is chosen by guessing the package kind from the id text, so the id
        // must contain its type's word.
        string packageKind = InferPackageKind(packageId);
        List<Dictionary<string, object>> packages = GetListToUseForGame(packageKind);

        foreach(Dictionary<string, object> package in packages) {
            if (package["tag"].ToString() == packageId) {
                return new JsonDictionary(package);
            }
        }

        // This is logged when no entry in the chosen list carries that exact tag. The method then
        // returns null.
        Debug.LogError("No package found for id " + packageId);

        return null;
    }

    /**
     * Returns the package kind by looking up in the specified id
     **/
    private static string InferPackageKind(string packageId) {
        // The checks run in a fixed order and match substrings anywhere in the id. So
        // "vpoker_keys2" gives KEYS and "slots_powerups1" gives POWERUPS.
        if (packageId.LastIndexOf(CREDITS) > -1) {
            return CREDITS;
        } else if(packageId.LastIndexOf(KEYS) > -1) {
            return KEYS;
        } else if(packageId.LastIndexOf(POWERUPS) > -1) {
            return POWERUPS;
        } else if(packageId.LastIndexOf(EGGS) > -1) {
            return EGGS;
        } else if(packageId.LastIndexOf("bundle") > -1) {
            // Bundle ids contain "bundle" rather than the plural BUNDLES constant, so that shorter
            // word is matched instead.
            return BUNDLES;
        }

        // An id that matches no known word is treated as a credit package.
        return CREDITS;
    }
}
