/*
 * Holds static per-team tables indexed by _TEAM_IDS: full and short names, colours, strength pairs
 * and material paths, with eight league teams first and then nine national ones. It also keeps
 * shared state that the code can change while running: team materials and colours, sprite lookups
 * and logos. GetIdFromName maps a full name back to its ID, and SetLogoRef and GetLogo store and
 * fetch logos by ID.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TeamData
{
    /// <summary>
    /// Values 0 to 16 index every per-team array below. TOTAL (17) is their length, and NONE (-1)
    /// indexes nothing.
    /// </summary>
    public enum _TEAM_IDS {
        KKR,
        MI,
        CSK,
        RCB,
        DD,
        KXIP,
        RR,
        SRH,
        INDIA,
        AUSTRALIA,
        PAKISTAN,
        SOUTHAFRICA,
        SRILANKA,
        ENGLAND,
        BANGLADESH,
        NEWZEALAND,
        NEPAL,
        TOTAL,
        NONE = -1
    }

    public enum TeamColor
    {
        INDIA =     0x747693,
        AUSTRALIA = 0xBEB3B1,
        PAKISTAN =  0xCCC2C0,
        SOUTHAFRICA = 0xC8B2AE,
        SRILANKA =  0x649C56,
        ENGLAND =   0x784DAA,
        BANGLADESH= 0x5B254E,
        NEWZEALAND= 0x0C0D54,
        NEPAL =     0x649C56
    }

    /// <summary>
    /// Full names in _TEAM_IDS order; GetIdFromName and TeamStandingRow depend on these exact
    /// strings.
    /// </summary>
    public static string[] TeamFullNameList = {
        "Kolkata King Royals", "Bombay Riders", "Chennai Rockers", "Lion Banglore", "Deadly Delhi", 
        "King of Punjub", "Roaring Rajasthan", "Slam Riksy Hyderabad", "India",
        "Australia", "Pakistan", "SouthAfrica", "Srilanka", "England", "Bangladesh", "Newzealand", "Nepal"
    };

    public static string[] TeamShortNameList = {
        "KKR", "MI", "CSK", "RCB", "DD", "KXIP", "RR", "SRH", "IND",
        "AUS", "PAK", "SA", "SL", "ENG", "BAN", "NZ", "NEPAL"
    };

    /// <summary>
    /// One colour string per team, in _TEAM_IDS order.
    /// </summary>
    public static List<string> ColorList = new List<string>()
    {
        //IPL
        "#747693", //KKR
        "#BEB3B1", //MI
        "#CCC2C0", //CSK
        "#C8B2AE", //RCB
        "#649C56", //DD
        "#784DAA", //KXIP
        "#5B254E", //RR
        "#0C0D54", //SRH
        //International
         "#649C56", //IND
        "#747693", //AUS
        "#BEB3B1", //PAK
        "#CCC2C0", //SA
        "#C8B2AE", //SL
        "#649C56", //ENG
        "#784DAA", //BAN
        "#5B254E", //NZ
        "#0C0D54" //NEPAL
    };

    /// <summary>
    /// National names come first and league short names after them, so positions here do not follow
    /// _TEAM_IDS.
    /// </summary>
    public static string[] TeamFullNameListColor = {
        //International
        "India", "Australia", "Pakistan", "SouthAfrica", "Srilanka", "England", "Bangladesh", "Newzealand", "Nepal", 
        // IPL
        "KKR" , "MI", "CSK", "RCB", "DD", "KXIP", "RR", "SRH"
    };

    /// <summary>
    /// Each row is a pair of numbers, in _TEAM_IDS order: the eight league rows first, then the
    /// commented international rows.
    /// </summary>
    public static float[,] TeamStrengthList = {
        {90,80},
        {88,84},
        {80,82},
        {86,90},
        {85,85},
        {86,82},
        {78,80},
        {82,92},
        {81,91}, //INDIA
        {85,83}, //AUS
        {92,84}, //PAK
        {96,86}, //SOUTH AFRICA
        {84,85}, //SRILANKA
        {78,82}, //ENGLAND
        {82,80}, //BANGLADSH
        {84,88}, //NZ
        {20,20}, //NEPAL
    };

    internal static Dictionary<string, Sprite> BattingAnimFrameRefs = new Dictionary<string, Sprite>();
    internal static Dictionary<string, Sprite> BowlingAnimFrameRefs = new Dictionary<string, Sprite>();

    /// <summary>
    /// Both start at NONE until a team is assigned.
    /// </summary>
    internal static _TEAM_IDS FrameRefTeamBatting = _TEAM_IDS.NONE;
    internal static _TEAM_IDS FrameRefTeamBowling = _TEAM_IDS.NONE;

    /// <summary>
    /// One material resource path per team, in _TEAM_IDS order.
    /// </summary>
    public static string[] TeamMaterialPathList = {
        "ShaderAndMaterials/TeamMaterials/KKR",
        "ShaderAndMaterials/TeamMaterials/MI",
        "ShaderAndMaterials/TeamMaterials/CSK",
        "ShaderAndMaterials/TeamMaterials/RCB",
        "ShaderAndMaterials/TeamMaterials/DD",
        "ShaderAndMaterials/TeamMaterials/KXIP",
        "ShaderAndMaterials/TeamMaterials/RR",
        "ShaderAndMaterials/TeamMaterials/SRH",
        "ShaderAndMaterials/TeamMaterials/India",
        "ShaderAndMaterials/TeamMaterials/Australia",
        "ShaderAndMaterials/TeamMaterials/Pakistan",
        "ShaderAndMaterials/TeamMaterials/SouthAfrica",
        "ShaderAndMaterials/TeamMaterials/Srilanka",
        "ShaderAndMaterials/TeamMaterials/England",
        "ShaderAndMaterials/TeamMaterials/Bangladesh",
        "ShaderAndMaterials/TeamMaterials/Newzealand",
        "ShaderAndMaterials/TeamMaterials/Nepal"
    };

    public static string[] PremierLeaguePathList = {
        "ShaderAndMaterials/TeamMaterials/IPL_BAT",
        "ShaderAndMaterials/TeamMaterials/IPL_BOWL"
    };

    public static Material BattingTeamMaterial;
    public static Material BowlingTeamMaterial;
	public static Color BattingTeamColor;
	public static Color BowlingTeamColor;


    /// <summary>
    /// One logo per team, null until SetLogoRef stores it.
    /// </summary>
    private static Sprite[] LogoRefList = new Sprite[(int)_TEAM_IDS.TOTAL];
    public static ColorHelper._ColorSet[,] TeamColorList = new ColorHelper._ColorSet[(int)_TEAM_IDS.TOTAL - 1, 4];
    public static TeamColor TeamColors;

    /// <summary>
    /// Linear, case-sensitive search of TeamFullNameList in which the position found is the ID:
    /// "India" stops at 8 and gives INDIA. A name not in the list runs the index past the end and
    /// throws IndexOutOfRangeException, and a null name throws on Equals.
    /// </summary>
    public static _TEAM_IDS GetIdFromName(string name)
    {
        int index = 0;
        while (!name.Equals(TeamFullNameList[index]))
            index++;

        return (_TEAM_IDS)index;
    }

    /// <summary>
    /// team must be 0 to 16; NONE (-1) is outside the array.
    /// </summary>
    internal static void SetLogoRef(_TEAM_IDS team, Sprite logo)
    {
        LogoRefList[(int)team] = logo;
    }

    /// <summary>
    /// Returns null for a team whose logo was never stored.
    /// </summary>
    internal static Sprite GetLogo(_TEAM_IDS team)
    {
        return LogoRefList[(int)team];
    }
}
