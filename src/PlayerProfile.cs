/*
 * Describes a player for display: either the saved user, copied from player data, or a generated
 * opponent with a random name, avatar id and level. Every random choice for an opponent comes from
 * one System.Random. The same seed therefore gives the same opponent as long as the order of draws
 * stays as it is: name first, then avatar, then level.
 */
using UnityEngine;

public class PlayerProfile {
    /// <summary>
    /// Avatar ids are drawn up to and including this value, so from 0 to 21.
    /// </summary>
    const int MAX_AVATAR_ID = 21;

    private string _name;
    private int _avatarId;
    private int _level;
    private bool _isUser;

    private System.Random _rand;

    /// <summary>
    /// A seed of -1 means no seed was given; any other value, including other negatives, is used as
    /// given.
    /// </summary>
    public PlayerProfile(bool isUser = true, int seed = -1) {
        _isUser = isUser;
        if(seed == -1)
            seed = Random.Range(0, int.MaxValue);
        _rand = new System.Random(seed);

        if (_isUser) {
            // The user path makes no draws from _rand, so the seed only matters for generated
            // opponents.
            var user = App.DataHandler.getPlayer();
            _name = user.profile_name;
            _avatarId = user.profile_avatar_id;
            _level = user.level;
        } else {
            _name = generateName();
            // Reordering these three lines changes which profile a given seed produces.
            _avatarId = _rand.Next(0, MAX_AVATAR_ID + 1);
            // Next excludes its upper bound, so 0 to 35 is added: 15 + 0 = 15 up to 15 + 35 = 50.
            _level = 15 + _rand.Next(0,36);//between 15 and 50
        }
    }

    public string name { get { return _name; } }
    public int avatarId { get { return _avatarId; } }
    public int level { get { return _level; } }

    private string generateName() {
        string[] commonFirstNames = { "jack", "john", "mary", "paul", "adam", "tommy", "mellisa", "megan",
                                        "alan", "mike", "jojo", "matt", "ryan", "steve", "jackie", "brittany",
                                        "kevin", "jenn", "derek", "bob", "a", "j", "r", "s", "t", "l", "n", "e" };
        string[] commonLastNames = { "smith", "riley", "rodriguez", "jones", "r", "n", "l", "t", "s", "p", "b",
                                      "2013", "2012", "13", "777", "69", "22", "33", "44", "00", "100", "girl",
                                        "gurl", "boy"};
        // Half of the entries are empty, so half the names have no separator, a third use an
        // underscore and a sixth use a hyphen.
        string[] commonSeparators = { "", "", "", "_", "_", "-" };

        string[] commonSecondWords = { "shark", "lazer", "killer", "bomb", "sexy", "4life", "princess", "queen",
                                        "win", "shooter","star", "xxx", "mountain", "foreva", "attack", "world",
                                        "studded", "mean", "addict", "sk8", "skate", "money", "rad"};

		string[] generatedNames = {"JennySuperstar", "Fred", "MitchellLake",
            "MeLikeSlotsYum!", "Angie", "xoxoxo", "basetaylor", "monkeygurl",
            "tinafey", "NumberONEMom", "kristieee", "MicheleT", "MarthaStewartFan",
            "AngelinaJo", "I_am_the_best", "Puppiesrule", "PartyPooper", "soul.248",
            "SlotsAddict","drGonzo", "CorgiFan60", "prom_princess", "bibleReader2517",
            "sir-slot-a-lot", "all_I_do_is_Nguyen", "winALLday", "cindycindycindy",
            "theREALjohn", "happyGOlucky", "darthmuth", "ninjaofdeath84", "cyberakuma13",
            "unclear", "trickytricky", "LilBlazer", "highrolla", "bigball", "shotcolla",
            "ZlotZlayer", "Apt_Player", "No1RawMan", "Keyawani", "ali3029", "IGotYoMoney",
            "H20drinker", "scadder", "7Kelly7Velly7", "MrTornadoKato", "ThatOneGuy",
            "Gameaholic", "Big_Money", "AnimeAddict", "NewVegasPlayer", "PokerGod",
            "PLayer-Hater", "ErmaGerd", "BaconPancakes", "MuffinTopper", "crusader8463",
            "YoloSwaggins", "droppin_dimes", "pass_the_wine", "JackNCoke", "woooogurrl",
            "JesusIsMyCopilot", "knowthyelf", "Sometimesicanfly", "FSharpMajor", "SpacemanSpiffff",
            "hockeyIsLife", "Phantomwolf97", "bunny_hop", "notgoodwithcomputer", "rainydayz",
            "WelcomeStranger", "VillageIdiot2", "MessyGurrrl", "Debbie129", "Jackbeanstalk",
            "1crazycougar", "downnout", "soccermomof3", "happyhappyhappy", "planet13",
            "johnny69", "Haxor316", "PylonFarmer", "CrackenUnleashed", "FishermanJoe",
            "ShootemUpMosely", "DooDooBrown", "JetX2O", "SWOOP101", "DeerBeans", "Goal_Line_"};

        // Values 0 to 4 come out evenly; 0 and 1 both pick a ready-made name, giving that style
        // two chances in five.
        int type = _rand.Next(0, 5);
        if (type == 0 || type == 1) {
            return randomFromArray(generatedNames);
        } else if (type == 2) {
            string name = randomCapital(randomFromArray(commonFirstNames));
            string sep = randomFromArray(commonSeparators);
            string lastname = randomCapital(randomFromArray(commonLastNames));

            return name + sep + lastname;
        } else if (type == 3) {
            string name = randomCapital(randomFromArray(commonSecondWords));
            string sep = randomFromArray(commonSeparators);
            // Joins the 28 first names and 24 last names into one array of 52, so each entry is
            // equally likely whichever list it came from.
            string[] first_and_last_names = new string[commonFirstNames.Length + commonLastNames.Length];
            commonFirstNames.CopyTo(first_and_last_names, 0);
            commonLastNames.CopyTo(first_and_last_names, commonFirstNames.Length);
            string firstOrlastname = randomCapital(randomFromArray(first_and_last_names));

            return name + sep + firstOrlastname;
        } else if (type == 4) {
            string name = randomCapital(randomFromArray(commonSecondWords));
            string sep = randomFromArray(commonSeparators);
            string name2 = randomCapital(randomFromArray(commonSecondWords));
            // Words are compared after random capitals, so the same word in different case counts
            // as different; the loop ends because the array holds more than one distinct word.
            while (name == name2)//keep generating until they're not the same.
                name2 = randomCapital(randomFromArray(commonSecondWords));
            return name + sep + name2;
        }

        return "rollcall";
    }

    private string randomFromArray(string[] array) {
        // Next excludes array.Length, so every index from 0 to the last is possible.
        return array[_rand.Next(0, array.Length)];
    }
    private string randomCapital(string str) {
        // Gives an even chance of upper-casing the first character; str must be non-empty, as
        // every entry in these arrays is.
        if (_rand.Next(0, 2) == 0) {
            return char.ToUpper(str[0]) + str.Substring(1);
        } else {
            return str;
        }
    }
}
