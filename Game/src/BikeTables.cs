/*
 * Holds a fixed, in-code catalogue of BikeInfoTable entries for five category strings: "Pro Team",
 * "Open", "Team", "Provided" and "Sponsor". Every price, stat, staff level, gloss value and asset
 * name is a literal; nothing is loaded from a file or network, and nothing is computed except a
 * list copy. The array `items` is built once, when the static class is first initialised, and
 * every caller shares it. The `itemList` property hands out a new List copied from that array on
 * each read. Callers can reorder or filter that copy without touching `items`. The using directive
 * supplies `List<T>` for that property and its backing field.
 */
using System.Collections.Generic;

/// <summary>
/// Static, so it has no instances and no per-object state. All data sits in static fields that any
/// code in the program can read or reassign. Because `items` and `IxraLiaSeason` are public and not
/// readonly, a change made by one caller is seen by every later reader. Nothing in the class guards
/// against such changes or restores the literal values.
/// </summary>
public static class BikeTables
{
    /// <summary>
    /// Public, mutable static integer initialised to 19. No code in this class reads it, so its
    /// meaning comes from callers elsewhere. Assigning to it changes the value for every later
    /// reader in the same run, because it is not a constant.
    /// </summary>
    public static int IxraLiaSeason = 19;
    
    /// <summary>
    /// Backing field for `itemList`. It starts as null and is non-null only after the first read of
    /// `itemList`. After that it refers to the list built by the most recent read. The getter
    /// replaces it on every read instead of reusing it. A list handed out earlier therefore stays
    /// separate from the one stored here later.
    /// </summary>
    private static List<BikeInfoTable> _itemList = null;
    /// <summary>
    /// Entries appear grouped by category in this order: 23 "Pro Team", 6 "Open", 11 "Team", 1
    /// "Provided" and 9 "Sponsor", 50 in total. Array position does not follow id or sortOrder.
    /// Inside "Pro Team", "Open" and "Team", sortOrder runs from 1 up to that group's size with
    /// each value used once. "Provided" and "Sponsor" entries all use sortOrder 0. Code that wants
    /// a display order must sort by sortOrder within a category rather than rely on index. Any new
    /// entry needs an unused sortOrder in its group, or two entries will tie.
    /// </summary>
    public static BikeInfoTable[] items = new BikeInfoTable[]{
        new BikeInfoTable{
            // Every entry sets every field explicitly rather than leaving defaults. The positive
            // ids are unique but not contiguous: 16, 25, 36, 37, 39, 44 to 48 and 51 to 59 never
            // appear. So id is not an array index; id 17 sits at index 15. All nine "Sponsor"
            // entries share id -1. Only number and team_name tell them apart. number is unique
            // across the whole array. It stays below 100 for "Pro Team" and falls in 101–113 for
            // "Team", 201–206 for "Open", 300–308 for "Sponsor" and 401 for "Provided". Stats
            // follow fixed patterns. In "Team" and "Open" entries each max is the base plus 5: 3
            // gives 8, 4 gives 9, 1 gives 6. In "Pro Team" entries the stats are 4 or 5 with max
            // 10, and speed, acceleration and handling always sum to 14. In every "Pro Team" and
            // "Team" entry, Diamonds equals (USD_cents + 1) × 0.6 − 1; for example, 799 gives 479.
            id = 1,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Mission Winnow Ducati",
            team_logo = "",
            image_url = "19_04_DOVIZIOSO_BIKE",
            first_name = "Andrea",
            last_name = "Dovizioso",
            rider_image_url = "19_04_DOVIZIOSO_RIDER",
            number = 4,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Dov",
            bike_prefab = "19_Mission_Ducati_GP19",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "19_04_DOVIZIOSO_TEX",

            Coins = 80000,
            Diamonds = 599,
            USD_cents = 999,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 310,
            diaEconomy = 311,
            sortOrder = 9,
            discountDiamonds = 599,
            discountDiaEconomy = 311,

        },
        new BikeInfoTable{
            id = 2,
            name = "KTM RC16",
            brand = "KTM",
            category = "Pro Team",
            team_name = "Red Bull KTM Tech 3",
            team_logo = "",
            image_url = "19_55_SYAHRIN_BIKE",
            first_name = "Hafizh",
            last_name = "Syahrin",
            rider_image_url = "19_55_SYAHRIN_RIDER",
            number = 55,
            country = "Malaysia",
            flag_image_url = "flag_malaysia.png",
            abbreviation = "Sya",
            bike_prefab = "19_Tech3_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_55_SYAHRIN_TEX",

            Coins = 40000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 319,
            diaEconomy = 320,
            sortOrder = 22,
            discountDiamonds = 299,
            discountDiaEconomy = 320,
        },
        new BikeInfoTable{
            id = 3,
            name = "KTM RC16",
            brand = "KTM",
            category = "Pro Team",
            team_name = "Red Bull KTM Tech 3",
            team_logo = "",
            image_url = "19_88_OLIVEIRA_BIKE",
            first_name = "Miguel",
            last_name = "Oliveira",
            rider_image_url = "19_88_OLIVEIRA_RIDER",
            number = 88,
            country = "Portugal",
            flag_image_url = "flag_portugal.png",
            abbreviation = "Oli",
            bike_prefab = "19_Tech3_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_88_OLIVEIRA_TEX",

            Coins = 40000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 307,
            diaEconomy = 308,
            sortOrder = 23,
            discountDiamonds = 288,
            discountDiaEconomy = 308,
        },
        new BikeInfoTable{
            id = 4,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Mission Winnow Ducati",
            team_logo = "",
            image_url = "19_09_PETRUCCI_BIKE",
            first_name = "Danilo",
            last_name = "Petrucci",
            rider_image_url = "19_09_PETRUCCI_RIDER",
            number = 9,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Pet",
            bike_prefab = "19_Mission_Ducati_GP19",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "19_09_PETRUCCI_TEX",

            Coins = 56000,
            Diamonds = 419,
            USD_cents = 699,

            speed = 4,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 304,
            diaEconomy = 305,
            sortOrder = 10,
            discountDiamonds = 419,
            discountDiaEconomy = 305,},
        new BikeInfoTable{
            id = 5,
            name = "KTM RC16",
            brand = "KTM",
            category = "Pro Team",
            team_name = "Red Bull KTM Factory Racing",
            team_logo = "",
            image_url = "19_05_ZARCO_BIKE",
            first_name = "Johann",
            last_name = "Zarco",
            rider_image_url = "19_05_ZARCO_RIDER",
            number = 5,
            country = "France",
            flag_image_url = "flag_france.png",
            abbreviation = "Zar",
            bike_prefab = "19_FR_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_05_ZARCO_TEX",

            Coins = 40000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 319,
            diaEconomy = 320,
            sortOrder = 19,
            discountDiamonds = 299,
            discountDiaEconomy = 320,},
        new BikeInfoTable{
            id = 6,
            name = "Suzuki GSX-RR",
            brand = "Suzuki",
            category = "Pro Team",
            team_name = "Team Suzuki Ecstar",
            team_logo = "",
            image_url = "19_42_RINS_BIKE",
            first_name = "Álex",
            last_name = "Rins",
            rider_image_url = "19_42_RINS_RIDER",
            number = 42,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Rin",
            bike_prefab = "19_Suzuki_GSX-RR",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_42_RINS_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 274,
            diaEconomy = 275,
            sortOrder = 15,
            discountDiamonds = 479,
            discountDiaEconomy = 275,},
        new BikeInfoTable{
            id = 7,
            name = "Suzuki GSX-RR",
            brand = "Suzuki",
            category = "Pro Team",
            team_name = "Team Suzuki Ecstar",
            team_logo = "",
            image_url = "19_36_MIR_BIKE",
            first_name = "Joan",
            last_name = "Mir",
            rider_image_url = "19_36_MIR_RIDER",
            number = 36,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Mir",
            bike_prefab = "19_Suzuki_GSX-RR",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_36_MIR_TEX",

            Coins = 56000,
            Diamonds = 419,
            USD_cents = 699,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 298,
            diaEconomy = 299,
            sortOrder = 16,
            discountDiamonds = 419,
            discountDiaEconomy = 299,},
        new BikeInfoTable{
            id = 8,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Pro Team",
            team_name = "Monster Energy Yamaha IxraLia",
            team_logo = "",
            image_url = "19_12_VINALES_BIKE",
            first_name = "Maverick",
            last_name = "Viñales",
            rider_image_url = "19_12_VINALES_RIDER",
            number = 12,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Vin",
            bike_prefab = "19_Monster_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_12_VINALES_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 277,
            diaEconomy = 278,
            sortOrder = 2,
            discountDiamonds = 479,
            discountDiaEconomy = 278,},
        new BikeInfoTable{
            id = 9,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Alma Pramac Racing",
            team_logo = "",
            image_url = "19_63_BAGNAIA_BIKE",
            first_name = "Francesco",
            last_name = "Bagnaia",
            rider_image_url = "19_63_BAGNAIA_RIDER",
            number = 63,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Bag",
            bike_prefab = "19_Pramac_Ducati_GP19",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_63_BAGNAIA_TEX",

            Coins = 103000,
            Diamonds = 779,
            USD_cents = 1299,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 295,
            diaEconomy = 296,
            sortOrder = 12,
            discountDiamonds = 779,
            discountDiaEconomy = 296,},
        new BikeInfoTable{
            id = 10,
            name = "Aprilia RSGP",
            brand = "Aprilia",
            category = "Pro Team",
            team_name = "Aprilia Racing Team Gresini",
            team_logo = "",
            image_url = "19_29_IANNONE_BIKE",
            first_name = "Andrea",
            last_name = "Iannone",
            rider_image_url = "19_29_IANNONE_RIDER",
            number = 29,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Ian",
            bike_prefab = "19_Aprillia_RSGP",
            rider_gloss = 1,
            bike_gloss = 1,
            rider_pant_leg_in = 0,
            rider_texture = "19_29_IANNONE_TEX",

            Coins = 80000,
            Diamonds = 599,
            USD_cents = 999,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 301,
            diaEconomy = 302,
            sortOrder = 18,
            discountDiamonds = 599,
            discountDiaEconomy = 302,},
        new BikeInfoTable{
            id = 11,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Pro Team",
            team_name = "LCR Honda",
            team_logo = "",
            image_url = "19_35_CRUTCHLOW_BIKE",
            first_name = "Cal",
            last_name = "Crutchlow",
            rider_image_url = "19_35_CRUTCHLOW_RIDER",
            number = 35,
            country = "United Kingdom",
            flag_image_url = "flag_uk.png",
            abbreviation = "Cru",
            bike_prefab = "19_LCR_Honda_RC213V_crutchlow",
            rider_gloss = 0,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_35_CRUTCHLOW_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 292,
            diaEconomy = 293,
            sortOrder = 7,
            discountDiamonds = 479,
            discountDiaEconomy = 293,},
        new BikeInfoTable{
            id = 12,
            name = "KTM RC16",
            brand = "KTM",
            category = "Pro Team",
            team_name = "Red Bull KTM Factory Racing",
            team_logo = "",
            image_url = "18_38_SMITH_BIKE",
            first_name = "Bradley",
            last_name = "Smith",
            rider_image_url = "18_38_SMITH_RIDER",
            number = 38,
            country = "United Kingdom",
            flag_image_url = "flag_uk.png",
            abbreviation = "Smi",
            bike_prefab = "19_FR_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "18_38_SMITH_TEX",

            Coins = 80000,
            Diamonds = 599,
            USD_cents = 999,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 271,
            diaEconomy = 272,
            sortOrder = 21,
            discountDiamonds = 599,
            discountDiaEconomy = 272,},
        new BikeInfoTable{
            id = 13,
            name = "Aprilia RSGP",
            brand = "Aprilia",
            category = "Pro Team",
            team_name = "Aprilia Racing Team Gresini",
            team_logo = "",
            image_url = "19_41_ESPARGARO_BIKE",
            first_name = "Aleix",
            last_name = "Espargaró",
            rider_image_url = "19_41_ESPARGARO_RIDER",
            number = 41,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "EsA",
            bike_prefab = "19_Aprillia_RSGP",
            rider_gloss = 1,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_41_ESPARGARO_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 274,
            diaEconomy = 275,
            sortOrder = 17,
            discountDiamonds = 479,
            discountDiaEconomy = 275,},
        new BikeInfoTable{
            id = 14,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Alma Pramac Racing",
            team_logo = "",
            image_url = "19_43_MILLER_BIKE",
            first_name = "Jack",
            last_name = "Miller",
            rider_image_url = "19_43_MILLER_RIDER",
            number = 43,
            country = "Australia",
            flag_image_url = "flag_australia.png",
            abbreviation = "Mil",
            bike_prefab = "19_Pramac_Ducati_GP19",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 0,
            rider_texture = "19_43_MILLER_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 289,
            diaEconomy = 290,
            sortOrder = 11,
            discountDiamonds = 599,
            discountDiaEconomy = 290,},
        new BikeInfoTable{
            id = 15,
            name = "KTM RC16",
            brand = "KTM",
            category = "Pro Team",
            team_name = "Red Bull KTM Factory Racing",
            team_logo = "",
            image_url = "19_44_ESPARGARO_BIKE",
            first_name = "Pol",
            last_name = "Espargaró",
            rider_image_url = "19_44_ESPARGARO_RIDER",
            number = 44,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "EsP",
            bike_prefab = "19_FR_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 0,
            rider_texture = "19_44_ESPARGARO_TEX",

            Coins = 80000,
            Diamonds = 599,
            USD_cents = 999,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 268,
            diaEconomy = 269,
            sortOrder = 20,
            discountDiamonds = 479,
            discountDiaEconomy = 269,},
        new BikeInfoTable{
            id = 17,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Pro Team",
            team_name = "Monster Energy Yamaha IxraLia",
            team_logo = "",
            image_url = "19_46_ROSSI_BIKE",
            first_name = "Valentino",
            last_name = "Rossi",
            rider_image_url = "19_46_ROSSI_RIDER",
            number = 46,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Ros",
            bike_prefab = "19_Monster_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 0,
            rider_texture = "19_46_ROSSI_TEX",

            Coins = 119000,
            Diamonds = 899,
            USD_cents = 1499,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 265,
            diaEconomy = 266,
            sortOrder = 1,
            discountDiamonds = 479,
            discountDiaEconomy = 266,},
        new BikeInfoTable{
            id = 18,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Pro Team",
            team_name = "LCR Honda",
            team_logo = "",
            image_url = "19_30_NAKAGAMI_BIKE",
            first_name = "Takaaki",
            last_name = "Nakagami",
            rider_image_url = "19_30_NAKAGAMI_RIDER",
            number = 30,
            country = "Japan",
            flag_image_url = "flag_japan.png",
            abbreviation = "Nak",
            bike_prefab = "19_LCR_Honda_RC213V_nakagami",
            rider_gloss = 0,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_30_NAKAGAMI_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 283,
            diaEconomy = 284,
            sortOrder = 8,
            discountDiamonds = 299,
            discountDiaEconomy = 284,},
        new BikeInfoTable{
            id = 19,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Reale Avintia Racing",
            team_logo = "",
            image_url = "19_53_RABAT_BIKE",
            first_name = "Tito",
            last_name = "Rabat",
            rider_image_url = "19_53_RABAT_RIDER",
            number = 53,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Rab",
            bike_prefab = "19_Avintia_Ducati_GP19",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_53_RABAT_TEX",

            Coins = 40000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 319,
            diaEconomy = 320,
            sortOrder = 13,
            discountDiamonds = 419,
            discountDiaEconomy = 389,},
        new BikeInfoTable{
            id = 20,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Pro Team",
            team_name = "Reale Avintia Racing",
            team_logo = "",
            image_url = "19_17_ABRAHAM_BIKE",
            first_name = "Karel",
            last_name = "Abraham",
            rider_image_url = "19_17_ABRAHAM_RIDER",
            number = 17,
            country = "Czech",
            flag_image_url = "flag_czech.png",
            abbreviation = "Abr",
            bike_prefab = "19_Avintia_Ducati_GP19",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_17_ABRAHAM_TEX",

            Coins = 56000,
            Diamonds = 419,
            USD_cents = 699,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 298,
            diaEconomy = 299,
            sortOrder = 14,
            discountDiamonds = 419,
            discountDiaEconomy = 299, },
        new BikeInfoTable{
            id = 21,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Pro Team",
            team_name = "Petronas Yamaha SRT",
            team_logo = "",
            image_url = "19_21_MORBIDELLI_BIKE",
            first_name = "Franco",
            last_name = "Morbidelli",
            rider_image_url = "19_21_MORBIDELLI_RIDER",
            number = 21,
            country = "Italy",
            flag_image_url = "flag_italy.png",
            abbreviation = "Mor",
            bike_prefab = "19_Petronas_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 0,
            rider_texture = "19_21_MORBIDELLI_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 319,
            diaEconomy = 320,
            sortOrder = 4,
            discountDiamonds = 479,
            discountDiaEconomy = 299,},
        new BikeInfoTable{
            id = 22,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Pro Team",
            team_name = "Petronas Yamaha SRT",
            team_logo = "",
            image_url = "19_20_QUARTARARO_BIKE",
            first_name = "Fabio",
            last_name = "Quartararo",
            rider_image_url = "19_20_QUARTARARO_RIDER",
            number = 20,
            country = "France",
            flag_image_url = "flag_france.png",
            abbreviation = "Qua",
            bike_prefab = "19_Petronas_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_20_QUARTARARO_TEX",

            Coins = 64000,
            Diamonds = 479,
            USD_cents = 799,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 262,
            diaEconomy = 263,
            sortOrder = 3,
            discountDiamonds = 899,
            discountDiaEconomy = 263,},
        new BikeInfoTable{
            id = 23,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Pro Team",
            team_name = "Repsol Honda Team",
            team_logo = "",
            image_url = "19_93_MARQUEZ_BIKE",
            first_name = "Marc",
            last_name = "Márquez",
            rider_image_url = "19_93_MARQUEZ_RIDER",
            number = 93,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Maq",
            bike_prefab = "19_Repsol_Honda_RC213V",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_93_MARQUEZ_TEX",

            Coins = 119000,
            Diamonds = 899,
            USD_cents = 1499,

            speed = 5,
            speed_max = 10,

            acceleration = 4,
            acceleration_max = 10,

            handling = 5,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 280,
            diaEconomy = 281,
            sortOrder = 5,
            discountDiamonds = 899,
            discountDiaEconomy = 281,},
        new BikeInfoTable{
            id = 24,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Pro Team",
            team_name = "Repsol Honda Team",
            team_logo = "",
            image_url = "19_99_LORENZO_BIKE",
            first_name = "Jorge",
            last_name = "Lorenzo",
            rider_image_url = "19_99_LORENZO_RIDER",
            number = 99,
            country = "Spain",
            flag_image_url = "flag_spain.png",
            abbreviation = "Lor",
            bike_prefab = "19_Repsol_Honda_RC213V",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_99_LORENZO_TEX",

            Coins = 119000,
            Diamonds = 899,
            USD_cents = 1499,

            speed = 5,
            speed_max = 10,

            acceleration = 5,
            acceleration_max = 10,

            handling = 4,
            handling_max = 10,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 1,
            general_manager_max = 5,

            head_mechanic = 1,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,

            coinsEconomy = 259,
            diaEconomy = 260,
            sortOrder = 6,
            discountDiamonds = 899,
            discountDiaEconomy = 260,},
        new BikeInfoTable{
            id = 26,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_Honda",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 201,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_Honda",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 2,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 27,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_Yamaha",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 202,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_Yamaha",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 1,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 28,
            name = "Ducati GP17",
            brand = "Ducati",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_Ducati",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 203,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_Ducati",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 3,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 29,
            name = "Suzuki GSX-RR",
            brand = "Suzuki",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_Suzuki",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 204,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_Suzuki",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 4,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 30,
            name = "KTM RC16",
            brand = "KTM",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_KTM",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 206,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_KTM",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 6,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 31,
            name = "Aprilia RSGP",
            brand = "Aprilia",
            category = "Open",
            team_name = "N/A",
            team_logo = "",
            image_url = "18_OpenBike_Aprillia",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 205,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "18_Open_Aprillia",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "",

            Coins = 7000,
            Diamonds = 0,
            USD_cents = 0,

            speed = 1,
            speed_max = 6,

            acceleration = 1,
            acceleration_max = 6,

            handling = 1,
            handling_max = 6,

            personal_trainer = 0,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 0,
            publicist_max = 5,

            coinsEconomy = 27,
            diaEconomy = 0,
            sortOrder = 5,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = 32,
            name = "Aprilia RSGP",
            brand = "Aprilia",
            category = "Team",
            team_name = "Aprilia Racing Team Gresini",
            team_logo = "19_Team_Aprillia",
            image_url = "19_Team_Aprillia",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 101,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Aprillia_RSGP",
            rider_gloss = 1,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_Aprillia_TEX",

            Coins = 24000,
            Diamonds = 119,
            USD_cents = 199,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 15,
            diaEconomy = 16,
            sortOrder = 9,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 33,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Team",
            team_name = "Reale Avintia Racing",
            team_logo = "19_Team_Avintia",
            image_url = "19_Team_Avintia",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 102,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Avintia_Ducati_GP19",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_Avintia_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 3,
            speed_max = 8,

            acceleration = 4,
            acceleration_max = 9,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 7,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 34,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Team",
            team_name = "Mission Winnow Ducati",
            team_logo = "19_Team_Ducati",
            image_url = "19_Team_Ducati",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 103,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Mission_Ducati_GP19",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_Ducati_TEX",

            Coins = 48000,
            Diamonds = 239,
            USD_cents = 399,

            speed = 3,
            speed_max = 8,

            acceleration = 4,
            acceleration_max = 9,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 252,
            diaEconomy = 249,
            sortOrder = 5,
            discountDiamonds = 239, 
            discountDiaEconomy = 249,},
        new BikeInfoTable{
            id = 35,
            name = "Ducati GP19",
            brand = "Ducati",
            category = "Team",
            team_name = "Alma Pramac Racing",
            team_logo = "19_Team_Pramac",
            image_url = "19_Team_Pramac",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 104,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Pramac_Ducati_GP19",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_Pramac_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 3,
            speed_max = 8,

            acceleration = 4,
            acceleration_max = 9,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 6,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 38,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Team",
            team_name = "LCR Honda",
            team_logo = "19_Team_LCRHonda",
            image_url = "19_Team_LCRHonda",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 105,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_LCR_Honda_RC213V_crutchlow",
            rider_gloss = 0,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_LCRHonda_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 4,
            speed_max = 9,

            acceleration = 3,
            acceleration_max = 8,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 4,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 40,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Team",
            team_name = "Petronas Yamaha SRT",
            team_logo = "19_Team_PetronasYamaha",
            image_url = "19_Team_PetronasYamaha",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 107,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Petronas_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_PetronasYamaha_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 4,
            speed_max = 9,

            acceleration = 3,
            acceleration_max = 8,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 2,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 41,
            name = "Honda RC213V",
            brand = "Honda",
            category = "Team",
            team_name = "Repsol Honda Team",
            team_logo = "19_Team_RepsolHonda-2",
            image_url = "19_Team_RepsolHonda-2",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 108,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Repsol_Honda_RC213V",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_RepsolHonda-2_TEX",

            Coins = 60000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 4,
            speed_max = 9,

            acceleration = 3,
            acceleration_max = 8,

            handling = 3,
            handling_max = 8,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 253,
            diaEconomy = 250,
            sortOrder = 3,
            discountDiamonds = 299, 
            discountDiaEconomy = 250,},
        new BikeInfoTable{
            id = 42,
            name = "KTM RC16",
            brand = "KTM",
            category = "Team",
            team_name = "Red Bull KTM Tech 3",
            team_logo = "19_Team_RB-KTM-Tech3",
            image_url = "19_Team_RB-KTM-Tech3",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 109,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Tech3_KTM_RC16",
            rider_gloss = 1,
            bike_gloss = 3,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_RB-KTM-Tech3_TEX",

            Coins = 48000,
            Diamonds = 239,
            USD_cents = 399,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 252,
            diaEconomy = 249,
            sortOrder = 11,
            discountDiamonds = 239, 
            discountDiaEconomy = 249,},
        new BikeInfoTable{
            id = 43,
            name = "Yamaha YZR-M1",
            brand = "Yamaha",
            category = "Team",
            team_name = "Monster Energy Yamaha IxraLia",
            team_logo = "19_Team_MonsterYamaha",
            image_url = "19_Team_MonsterYamaha",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 110,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Monster_Yamaha_YZR-M1",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_MonsterYamaha_TEX",

            Coins = 60000,
            Diamonds = 299,
            USD_cents = 499,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 253,
            diaEconomy = 250,
            sortOrder = 1,
            discountDiamonds = 299, 
            discountDiaEconomy = 250,},
        new BikeInfoTable{
            id = 49,
            name = "Suzuki GSX-RR",
            brand = "Suzuki",
            category = "Team",
            team_name = "Team Suzuki Ecstar",
            team_logo = "19_Team_SuzukiEcstar-1",
            image_url = "19_Team_SuzukiEcstar-1",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 112,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_Suzuki_GSX-RR",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_SuzukiEcstar-1_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 8,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 50,
            name = "KTM RC16",
            brand = "KTM",
            category = "Team",
            team_name = "Red Bull KTM Factory Racing",
            team_logo = "19_Team_RB-KTM-FR",
            image_url = "19_Team_RB-KTM-FR",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 113,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "19_FR_KTM_RC16",
            rider_gloss = 2,
            bike_gloss = 2,
            rider_pant_leg_in = 1,
            rider_texture = "19_Team_RB-KTM-FR_TEX",

            Coins = 36000,
            Diamonds = 179,
            USD_cents = 299,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 251,
            diaEconomy = 248,
            sortOrder = 10,
            discountDiamonds = 179, 
            discountDiaEconomy = 248,},
        new BikeInfoTable{
            id = 60,
            name = "Suzuki GSX-RR",
            brand = "Suzuki",
            category = "Provided",
            team_name = "BT Sport",
            team_logo = "",
            image_url = "18_BT_Sport_Suzuki",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 401,
            country = "United Kingdom",
            flag_image_url = "flag_uk.png",
            abbreviation = "",
            bike_prefab = "18_BT_Suzuki_GSX-RR",
            rider_gloss = 2,
            bike_gloss = 1,
            rider_pant_leg_in = 1,
            rider_texture = "BT Sport",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 3,
            speed_max = 8,

            acceleration = 3,
            acceleration_max = 8,

            handling = 4,
            handling_max = 9,

            personal_trainer = 1,
            personal_trainer_max = 5,

            general_manager = 0,
            general_manager_max = 5,

            head_mechanic = 0,
            head_mechanic_max = 5,

            publicist = 1,
            publicist_max = 5,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "WhiteRider",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 300,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "WhiteRider",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "100TB",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 301,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "100TB",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "AngryBirds",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 302,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "AngryBirds",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "Floome",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 303,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "Floome",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "Tissot",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 304,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 0,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "Tissot",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,

            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "BT Sport",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 305,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "BT Sport",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "Alphinestars",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 306,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "Alphinestars",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,
            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "Nolan",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 307,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "Nolan",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,},
        new BikeInfoTable{
            id = -1,
            name = "",
            brand = "",
            category = "Sponsor",
            team_name = "GamerGreen",
            team_logo = "",
            image_url = "",
            first_name = "",
            last_name = "",
            rider_image_url = "",
            number = 308,
            country = "",
            flag_image_url = "",
            abbreviation = "",
            bike_prefab = "",
            rider_gloss = 2,
            bike_gloss = 0,
            rider_pant_leg_in = 1,
            rider_texture = "GamerGreen",
            Coins = 0,
            Diamonds = 0,

            USD_cents = 0,

            speed = 0,
            speed_max = 0,

            acceleration = 0,
            acceleration_max = 0,

            handling = 0,
            handling_max = 0,

            personal_trainer = 0,
            personal_trainer_max = 0,

            general_manager = 0,
            general_manager_max = 0,

            head_mechanic = 0,
            head_mechanic_max = 0,

            publicist = 0,
            publicist_max = 0,
            coinsEconomy = 0,
            diaEconomy = 0,
            sortOrder = 0,
            discountDiamonds = 0,
            discountDiaEconomy = 0,}
    };
    /// <summary>
    /// Exposes the catalogue as a `List&lt;BikeInfoTable&gt;` rather than as the raw array. Each
    /// read costs a copy of all 50 references, so code that reads it inside a loop rebuilds the
    /// list on every pass. To avoid that, read it once into a local and use the local.
    /// </summary>
    public static List<BikeInfoTable> itemList {
        // The getter has no null or cached-value check. It runs the same copy on every access and
        // ignores whatever `_itemList` already holds, so two reads never return the same list
        // object.
        get {
            // The List constructor copies the array's elements in their current order, from index
            // 0 to 49. The result is a new list whose membership is independent of `items`.
            // Adding, removing or reordering entries in it leaves the array and any earlier list
            // unchanged. An edit made through `items` before this read does show up in the new
            // copy, because the copy is taken at the moment of the read.
            _itemList = new List<BikeInfoTable>(items);
            // Returns the list just stored in `_itemList`, so the field and the return value refer
            // to the same list until the next read replaces the field. A caller that modifies the
            // returned list also modifies what `_itemList` refers to. The next read then
            // overwrites `_itemList` with a fresh copy of `items`.
            return _itemList;
        }
    }
}
