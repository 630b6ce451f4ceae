/*
 * Fills a circuit information screen with one circuit's statistics, background, layout image and
 * flag, either for a circuit id passed in or for one picked at random. CircuitSelection is the
 * hub. It maps the id to a position in the three serialized asset-name lists, has TrackContent
 * copy one row of the current season's stats table into private string fields, and then has
 * SetLabel push those fields into the labels. TrackContent also writes the event title, location
 * and flag name into the matching entry of the shared Singleton<Game>.Instance.Circuit list, so
 * other code reading that list sees the chosen circuit's names. The private string fields only
 * hold valid data after TrackContent has run, which is why SetLabel is called after it.
 */
using System;
using UnityEngine;

/// <summary>
/// Both public methods expect every serialized reference and array to be assigned in the inspector.
/// A null label array or texture makes CircuitSelection throw a NullReferenceException partway
/// through, possibly after the Game circuit entry has already been updated.
/// </summary>
public class CircuitRandomizer : MonoBehaviour
{
	/// <summary>
	/// Receives the background image loaded from the LoadingScreens/circutiBg resources folder,
	/// with the resource name taken from textureNameList.
	/// </summary>
	[SerializeField]
	private UITexture texture;

	/// <summary>
	/// Receives the track layout image from LoadingScreens/circuit, with the name taken from
	/// circuitNameList; it is resized to the image's native size after each load.
	/// </summary>
	[SerializeField]
	private UITexture circuitTexture;

	/// <summary>
	/// Its spriteName is set to an entry of flagNameList, so each entry must name a sprite in this
	/// sprite's atlas.
	/// </summary>
	[SerializeField]
	private UISprite flagSprite;

	/// <summary>
	/// The three name lists are indexed by the num chosen in CircuitSelection, not by circuit id:
	/// entry 0 belongs to circuit id 7 and entry 6 to circuit id 1. Each list needs at least 18
	/// entries in that order, matching the mapping that RandomCircuit inverts.
	/// </summary>
	[SerializeField]
	private string[] flagNameList;

	/// <summary>
	/// Resource name under LoadingScreens/circutiBg, in the same index order as flagNameList.
	/// </summary>
	[SerializeField]
	private string[] textureNameList;

	/// <summary>
	/// Resource name under LoadingScreens/circuit, in the same index order as flagNameList.
	/// </summary>
	[SerializeField]
	private string[] circuitNameList;

	/// <summary>
	/// Needs at least two labels: element 0 gets the event title (column 14) and element 1 the
	/// circuit name (column 13).
	/// </summary>
	[SerializeField]
	private UILabel[] TopLabels;

	/// <summary>
	/// Needs at least eight labels, filled in SetLabel with the date, the length in km and miles,
	/// the corners text, the width in m and ft, and the longest straight in m and ft, in that
	/// order.
	/// </summary>
	[SerializeField]
	private UILabel[] InsidePanelLabels;

	/// <summary>
	/// Needs at least five labels: average speed, top speed, record lap time, record holder and
	/// record year, in that order.
	/// </summary>
	[SerializeField]
	private UILabel[] MidLabels;

	/// <summary>
	/// These fifteen strings carry one stats row from TrackContent to SetLabel. They stay null
	/// until the first selection and are overwritten by each later one.
	/// </summary>
	private string toptitle;

	private string circuitloc;

	private string circuitdate;

	private string lengthinkm;

	private string lengthinmiles;

	private string cornersnumber;

	private string widthinm;

	private string widthinft;

	private string longeststraightinm;

	private string longeststraightinft;

	private string avespeed;

	private string topspeed;

	private string circuitrecord;

	private string circuitrecordrider;

	private string circuitrecordyear;

	/// <summary>
	/// Switched on by every CircuitSelection call.
	/// </summary>
	[SerializeField]
	private GameObject TopNormalOjb;

	/// <summary>
	/// Switched off by every CircuitSelection call, so after a selection the normal top block is
	/// the visible one.
	/// </summary>
	[SerializeField]
	private GameObject TopNextOjb;

	[SerializeField]
	private UILabel[] TopNextLabels;

	/// <summary>
	/// Holds one row per circuit id, at row cId - 1, so row 0 is id 1 and row 17 is id 18. Each row
	/// has 16 columns: 0 record year, 1 record lap time, 2 record holder, 3 top speed, 4 average
	/// speed, 5 and 6 longest straight in ft and m, 7 and 8 width in ft and m, 9 corners text, 10
	/// and 11 length in miles and km, 12 date text, 13 circuit name (stored as circuitloc), 14
	/// event title, 15 country. This table is used when BikeTables.IxraLiaSeason is 16.
	/// </summary>
	private string[][] TrackStats_16 = new string[][]
	{
		new string[]
		{
			"2008",
			"1'55.153",
			"Casey STONER (AUS)",
			"350.5",
			"166.7",
			"2874.02 ft.",
			"1068 m.",
			"39.37 ft.",
			"12 m.",
			"6 - 10",
			"3.34 miles",
			"5.4 km",
			"3/20/2016",
			"Losail International Circuit",
			"COMMERCIAL BANK GRAND PRIX OF QATAR",
			"QATAR"
		},
		new string[]
		{
			"2015",
			"1'39.019",
			"Valentino ROSSI (ITA)",
			"334.1",
			"173.3",
			"3530.18 ft.",
			"1076 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 9",
			"2.99 miles",
			"4.8 km",
			"4/3/2016",
			"Termas de Río Hondo",
			"GRAN PREMIO MOTUL DE LA REPUBLICA ARGENTINA",
			"ARGENTINA"
		},
		new string[]
		{
			"2014",
			"2'03.575",
			"Marc MÁRQUEZ (SPA)",
			"344.2",
			"158.6",
			"3937.01 ft.",
			"1200 m.",
			"49.21 ft.",
			"15 m.",
			"11 - 9",
			"3.43 miles",
			"5.5 km",
			"4/10/2016",
			"Circuit Of The Americas",
			"RED BULL GRAND PRIX OF THE AMERICAS",
			"UNITED STATES"
		},
		new string[]
		{
			"2015",
			"1'38.735",
			"Valentino ROSSI (ITA)",
			"295.9",
			"159.3",
			"1991.47 ft.",
			"607 m.",
			"36.09 ft.",
			"11 m.",
			"5 - 8",
			"2.75 miles",
			"4.4 km",
			"4/24/2016",
			"Circuito de Jerez",
			"GRAN PREMIO RED BULL DE ESPAÑA",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'32.879",
			"Valentino ROSSI (ITA)",
			"316.6",
			"160.7",
			"2211.29 ft.",
			"674 m.",
			"42.659 ft.",
			"13 m.",
			"5 - 9",
			"2.65 miles",
			"4.2 km",
			"5/8/2016",
			"Le Mans",
			"MONSTER ENERGY GRAND PRIX DE FRANCE",
			"FRANCE"
		},
		new string[]
		{
			"2015",
			"1'46.489",
			"Andrea IANNONE (ITA)",
			"350.8",
			"173.7",
			"3743.44 ft.",
			"1141 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 9",
			"3.26 miles",
			"5.2 km",
			"5/22/2016",
			"Autodromo del Mugello",
			"GRAN PREMIO D'ITALIA TIM",
			"ITALY"
		},
		new string[]
		{
			"2014",
			"1'42.182",
			"Marc MÁRQUEZ (SPA)",
			"347.1",
			"165.3",
			"3435.04 ft.",
			"1047 m.",
			"39.37 ft.",
			"12 m.",
			"5 - 8",
			"2.94 miles",
			"4.7 km",
			"6/5/2016",
			"Circuit de Barcelona-Catalunya",
			"GRAN PREMI MONSTER ENERGY DE CATALUNYA",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'33.617",
			"Marc MÁRQUEZ (SPA)",
			"319.8",
			"173.2",
			"15977.77 ft.",
			"487 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 12",
			"2.82 miles",
			"4.5 km",
			"24-26 June 2016",
			"TT Circuit Assen",
			"MOTUL TT ASSEN",
			"NETHERLANDS"
		},
		new string[]
		{
			"2015",
			"1'21.520",
			"Marc MÁRQUEZ (SPA)",
			"298.2",
			"161",
			"2296.59 ft.",
			"700 m.",
			"39.37 ft.",
			"12 m.",
			"10 - 3",
			"2.28 miles",
			"3.7 km",
			"24-26 June 2016",
			"Sachsenring",
			"GOPRO MOTORRAD GRAND PRIX DEUTSCHLAND",
			"GERMANY"
		},
		new string[]
		{
			"----",
			"-'--.---",
			string.Empty,
			"---.-",
			"---.-",
			"2053.81 ft.",
			"626 m.",
			"42.65 ft.",
			"13 m.",
			"2 - 7",
			"2.68 miles",
			"4.3 km",
			"12-14 August 2016",
			"Red Bull Ring - Spielberg",
			"RED BULL RING - SPIELBERG",
			"AUSTRIA"
		},
		new string[]
		{
			"2014",
			"1'56.027",
			"Dani PEDROSA (SPA)",
			"316.4",
			"149.3",
			"2086.61 ft.",
			"636 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"3.36 miles",
			"5.4 km",
			"19-21 August 2016",
			"Automotodrom Brno",
			"HJC HELMETS GRAND PRIX České republiky",
			"CZECH REPUBLIC"
		},
		new string[]
		{
			"2013",
			"2'01.941",
			"Dani PEDROSA (SPA)",
			"332.4",
			"153.07",
			"2526.25 ft.",
			"770 m.",
			"55.77 ft.",
			"17 m.",
			"8 - 10",
			"3.67 miles",
			"5.9 km",
			"2-4 September 2016",
			"Silverstone Circuit",
			"OCTO BRITISH GRAND PRIX",
			"GREAT BRITAIN"
		},
		new string[]
		{
			"2015",
			"1'33.273",
			"Jorge LORENZO (SPA)",
			"299.5",
			"146.6",
			"1738.85 ft.",
			"530 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 10",
			"2.63 miles",
			"4.2 km",
			"9-11 September 2016",
			"Misano World Circuit Marco Simoncelli",
			"GRAN PREMIO TIM DI SAN MARINO E DELLA RIVIERA DI RIMINI",
			"ITALY"
		},
		new string[]
		{
			"2015",
			"1'48.120",
			"Jorge LORENZO (SPA)",
			"345.8",
			"167",
			"3175.85 ft.",
			"968 m.",
			"49.21 ft.",
			"15 m.",
			"10 - 7",
			"3.16 miles",
			"5.1 km",
			"23-25 September 2016",
			"MotorLand Aragon",
			"GRAN PREMIO MOVISTAR DE ARAGON",
			"SPAIN"
		},
		new string[]
		{
			"2014",
			"1'45.350",
			"Jorge LORENZO (SPA)",
			"314.3",
			"147.5",
			"2500 ft.",
			"762 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"2.98 miles",
			"4.8 km",
			"14-16 October 2016",
			"Twin Ring Motegi",
			"MOTUL GRAND PRIX OF JAPAN",
			"JAPAN"
		},
		new string[]
		{
			"2013",
			"1'28.108",
			"Marc MÁRQUEZ (SPA)",
			"348",
			"177.6",
			"2952.76 ft.",
			"900 m.",
			"42.65 ft.",
			"13 m.",
			"7 - 5",
			"2.76 miles",
			"4.4 km",
			"10/23/2016",
			"Phillip Island",
			"MICHELIN AUSTRALIAN MOTORCYCLE GRAND PRIX",
			"AUSTRALIA"
		},
		new string[]
		{
			"2015",
			"2'00.606",
			"Jorge LORENZO (SPA)",
			"339.6",
			"163.7",
			"3018.37 ft.",
			"920 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 10",
			"3.44 miles",
			"5.5 km",
			"28 - 30 October 2016",
			"Sepang International Circuit",
			"SHELL MALAYSIA MOTORCYCLE GRAND PRIX",
			"MALAYSIA"
		},
		new string[]
		{
			"2015",
			"1'31.367",
			"Jorge LORENZO (SPA)",
			"335.9",
			"156.7",
			"2874.02 ft.",
			"876 m.",
			"39.37 ft.",
			"12 m.",
			"9 - 5",
			"2.49 miles",
			"4.0 km",
			"11 - 13 November 2016",
			"Circuit Ricardo Tormo",
			"GRAN PREMIO MOTUL DE LA COMUNITAT VALENCIANA",
			"SPAIN"
		}
	};

	/// <summary>
	/// Uses the same 18-row, 16-column layout and row order as TrackStats_16 and applies when
	/// BikeTables.IxraLiaSeason is 17. Every row must keep its position, since TrackContent picks a
	/// row only by cId - 1.
	/// </summary>
	private string[][] TrackStats_17 = new string[][]
	{
		new string[]
		{
			"2016",
			"1'54.927",
			"Jorge LORENZO (SPA)",
			"351.2",
			"167.1",
			"2874.02 ft.",
			"1068 m.",
			"39.37 ft.",
			"12 m.",
			"6 - 10",
			"3.34 miles",
			"5.4 km",
			"23 Mar - 26 Mar",
			"Losail International Circuit",
			"Grand Prix of Qatar",
			"QATAR"
		},
		new string[]
		{
			"2015",
			"1'39.019",
			"Valentino ROSSI (ITA)",
			"334.1",
			"173.3",
			"3530.18 ft.",
			"1076 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 9",
			"2.99 miles",
			"4.8 km",
			"07 Apr - 09 Apr",
			"Termas de Río Hondo",
			"Gran Premio Motul de la República Argentina",
			"ARGENTINA"
		},
		new string[]
		{
			"2014",
			"2'03.575",
			"Marc MÁRQUEZ (SPA)",
			"344.2",
			"158.6",
			"3937.01 ft.",
			"1200 m.",
			"49.21 ft.",
			"15 m.",
			"11 - 9",
			"3.43 miles",
			"5.5 km",
			"21 Apr - 23 Apr",
			"Circuit Of The Americas",
			"Red Bull Grand Prix of The Americas",
			"UNITED STATES"
		},
		new string[]
		{
			"2015",
			"1'38.735",
			"Valentino ROSSI (ITA)",
			"295.9",
			"159.3",
			"1991.47 ft.",
			"607 m.",
			"36.09 ft.",
			"11 m.",
			"5 - 8",
			"2.75 miles",
			"4.4 km",
			"05 May - 07 May",
			"Circuito de Jerez",
			"Gran Premio Red Bull de España",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'32.879",
			"Valentino ROSSI (ITA)",
			"316.6",
			"160.7",
			"2211.29 ft.",
			"674 m.",
			"42.659 ft.",
			"13 m.",
			"5 - 9",
			"2.65 miles",
			"4.2 km",
			"19 May - 21 May",
			"Le Mans",
			"HJC Helmets Grand Prix de France",
			"FRANCE"
		},
		new string[]
		{
			"2015",
			"1'46.489",
			"Andrea IANNONE (ITA)",
			"350.8",
			"173.7",
			"3743.44 ft.",
			"1141 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 9",
			"3.26 miles",
			"5.2 km",
			"02 Jun - 04 Jun",
			"Autodromo del Mugello",
			"Gran Premio d'Italia Oakley",
			"ITALY"
		},
		new string[]
		{
			"2014",
			"1'42.182",
			"Marc MÁRQUEZ (SPA)",
			"347.1",
			"165.3",
			"3435.04 ft.",
			"1047 m.",
			"39.37 ft.",
			"12 m.",
			"5 - 8",
			"2.94 miles",
			"4.7 km",
			"09 Jun - 11 Jun",
			"Circuit de Barcelona-Catalunya",
			"Gran Premi Monster Energy de Catalunya",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'33.617",
			"Marc MÁRQUEZ (SPA)",
			"319.8",
			"173.2",
			"15977.77 ft.",
			"487 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 12",
			"2.82 miles",
			"4.5 km",
			"23 Jun - 25 Jun",
			"TT Circuit Assen",
			"Motul TT Assen",
			"NETHERLANDS"
		},
		new string[]
		{
			"2015",
			"1'21.520",
			"Marc MÁRQUEZ (SPA)",
			"298.2",
			"161",
			"2296.59 ft.",
			"700 m.",
			"39.37 ft.",
			"12 m.",
			"10 - 3",
			"2.28 miles",
			"3.7 km",
			"30 Jun - 02 Jul",
			"Sachsenring",
			"GoPro Motorrad Grand Prix Deutschland",
			"GERMANY"
		},
		new string[]
		{
			"2016",
			"1'24.561",
			"Andrea IANNONE (ITA)",
			"313",
			"182.4",
			"2053.81 ft.",
			"626 m.",
			"42.65 ft.",
			"13 m.",
			"2 - 7",
			"2.68 miles",
			"4.3 km",
			"11 Aug - 13 Aug",
			"Red Bull Ring - Spielberg",
			"NeroGiardini Motorrad Grand Prix von Österreich",
			"AUSTRIA"
		},
		new string[]
		{
			"2014",
			"1'56.027",
			"Dani PEDROSA (SPA)",
			"316.4",
			"149.3",
			"2086.61 ft.",
			"636 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"3.36 miles",
			"5.4 km",
			"04 Aug - 06 Aug",
			"Automotodrom Brno",
			"Monster Energy Grand Prix České republiky",
			"CZECH REPUBLIC"
		},
		new string[]
		{
			"2013",
			"2'01.941",
			"Dani PEDROSA (SPA)",
			"332.4",
			"153.07",
			"2526.25 ft.",
			"770 m.",
			"55.77 ft.",
			"17 m.",
			"8 - 10",
			"3.67 miles",
			"5.9 km",
			"25 Aug - 27 Aug",
			"Silverstone Circuit",
			"Octo British Grand Prix",
			"GREAT BRITAIN"
		},
		new string[]
		{
			"2016",
			"1'32.979",
			"Dani PEDROSA (SPA)",
			"299.5",
			"162.3",
			"1738.85 ft.",
			"530 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 10",
			"2.63 miles",
			"4.2 km",
			"08 Sep - 10 Sep",
			"Misano World Circuit Marco Simoncelli",
			"Tribul Mastercard Gran Premio di San Marino e della Riviera di Rimini",
			"ITALY"
		},
		new string[]
		{
			"2015",
			"1'48.120",
			"Jorge LORENZO (SPA)",
			"345.8",
			"167",
			"3175.85 ft.",
			"968 m.",
			"49.21 ft.",
			"15 m.",
			"10 - 7",
			"3.16 miles",
			"5.1 km",
			"22 Sep - 24 Sep",
			"MotorLand Aragon",
			"Gran Premio Movistar de Aragón",
			"SPAIN"
		},
		new string[]
		{
			"2014",
			"1'45.350",
			"Jorge LORENZO (SPA)",
			"314.3",
			"147.5",
			"2500.00 ft.",
			"762 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"2.98 miles",
			"4.8 km",
			"13 Oct - 15 Oct",
			"Twin Ring Motegi",
			"Motul Grand Prix of Japan",
			"JAPAN"
		},
		new string[]
		{
			"2013",
			"1'28.108",
			"Marc MÁRQUEZ (SPA)",
			"348",
			"177.6",
			"2952.76 ft.",
			"900 m.",
			"42.65 ft.",
			"13 m.",
			"7 - 5",
			"2.76 miles",
			"4.4 km",
			"20 Oct - 22 Oct",
			"Phillip Island",
			"Michelin Australian Motorcycle Grand Prix",
			"AUSTRALIA"
		},
		new string[]
		{
			"2015",
			"2'00.606",
			"Jorge LORENZO (SPA)",
			"339.6",
			"163.7",
			"3018.37 ft.",
			"920 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 10",
			"3.44 miles",
			"5.5 km",
			"27 Oct - 29 Oct",
			"Sepang International Circuit",
			"Shell Malaysia Motorcycle Grand Prix",
			"MALAYSIA"
		},
		new string[]
		{
			"2016",
			"1'31.171",
			"Jorge LORENZO (SPA)",
			"335.9",
			"157",
			"2874.02 ft.",
			"876 m.",
			"39.37 ft.",
			"12 m.",
			"9 - 5",
			"2.49 miles",
			"4.0 km",
			"10 Nov - 12 Nov",
			"Circuit Ricardo Tormo",
			"Gran Premio Motul de la Comunitat Valenciana",
			"SPAIN"
		}
	};

	/// <summary>
	/// Uses the same layout and row order and applies when BikeTables.IxraLiaSeason is 18.
	/// </summary>
	private string[][] TrackStats_18 = new string[][]
	{
		new string[]
		{
			"2016",
			"1'54.927",
			"Jorge LORENZO (SPA)",
			"351.2",
			"167.1",
			"2874.02 ft.",
			"1068 m.",
			"39.37 ft.",
			"12 m.",
			"6 - 10",
			"3.34 miles",
			"5.4 km",
			"15 Mar - 18 Mar",
			"Losail International Circuit",
			"Grand Prix of Qatar",
			"QATAR"
		},
		new string[]
		{
			"2015",
			"1'39.019",
			"Valentino ROSSI (ITA)",
			"334.1",
			"173.3",
			"3530.18 ft.",
			"1076 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 9",
			"2.99 miles",
			"4.8 km",
			"05 Apr - 08 Apr",
			"Termas de Río Hondo",
			"Gran Premio Motul de la República Argentina",
			"ARGENTINA"
		},
		new string[]
		{
			"2014",
			"2'03.575",
			"Marc MÁRQUEZ (SPA)",
			"344.2",
			"158.6",
			"3937.01 ft.",
			"1200 m.",
			"49.21 ft.",
			"15 m.",
			"11 - 9",
			"3.43 miles",
			"5.5 km",
			"19 Apr - 22 Apr",
			"Circuit Of The Americas",
			"Red Bull Grand Prix of The Americas",
			"UNITED STATES"
		},
		new string[]
		{
			"2015",
			"1'38.735",
			"Valentino ROSSI (ITA)",
			"295.9",
			"159.3",
			"1991.47 ft.",
			"607 m.",
			"36.09 ft.",
			"11 m.",
			"5 - 8",
			"2.75 miles",
			"4.4 km",
			"03 May - 06 May",
			"Circuito de Jerez",
			"Gran Premio Red Bull de España",
			"SPAIN"
		},
		new string[]
		{
			"2017",
			"1'32.309",
			"Maverick VIÑALES (SPA)",
			"316.6",
			"161.6",
			"2211.29 ft.",
			"674 m.",
			"42.659 ft.",
			"13 m.",
			"5 - 9",
			"2.65 miles",
			"4.2 km",
			"17 May - 20 May",
			"Le Mans",
			"HJC Helmets Grand Prix de France",
			"FRANCE"
		},
		new string[]
		{
			"2015",
			"1'46.489",
			"Andrea IANNONE (ITA)",
			"350.8",
			"173.7",
			"3743.44 ft.",
			"1141 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 9",
			"3.26 miles",
			"5.2 km",
			"31 May - 03 Jun",
			"Autodromo del Mugello",
			"Gran Premio d'Italia Oakley",
			"ITALY"
		},
		new string[]
		{
			"2014",
			"1'42.182",
			"Marc MÁRQUEZ (SPA)",
			"347.1",
			"165.3",
			"3435.04 ft.",
			"1047 m.",
			"39.37 ft.",
			"12 m.",
			"5 - 8",
			"2.94 miles",
			"4.7 km",
			"14 Jun - 17 Jun",
			"Circuit de Barcelona-Catalunya",
			"Gran Premi Monster Energy de Catalunya",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'33.617",
			"Marc MÁRQUEZ (SPA)",
			"319.8",
			"173.2",
			"15977.77 ft.",
			"487 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 12",
			"2.82 miles",
			"4.5 km",
			"28 Jun - 01 Jul",
			"TT Circuit Assen",
			"Motul TT Assen",
			"NETHERLANDS"
		},
		new string[]
		{
			"2017",
			"1'21.442",
			"Jonas FOLGER (ITA)",
			"298.2",
			"161.1",
			"2296.59 ft.",
			"700 m.",
			"39.37 ft.",
			"12 m.",
			"10 - 3",
			"2.28 miles",
			"3.7 km",
			"12 Jul - 15 Jul",
			"Sachsenring",
			"GoPro Motorrad Grand Prix Deutschland",
			"GERMANY"
		},
		new string[]
		{
			"2017",
			"1'24.312",
			"Johann ZARCO (FRA)",
			"316.5",
			"182.6",
			"2053.81 ft.",
			"626 m.",
			"42.65 ft.",
			"13 m.",
			"2 - 7",
			"2.68 miles",
			"4.3 km",
			"09 Aug - 12 Aug",
			"Red Bull Ring - Spielberg",
			"NeroGiardini Motorrad Grand Prix von Österreich",
			"AUSTRIA"
		},
		new string[]
		{
			"2014",
			"1'56.027",
			"Dani PEDROSA (SPA)",
			"316.4",
			"149.3",
			"2086.61 ft.",
			"636 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"3.36 miles",
			"5.4 km",
			"02 Aug - 05 Aug",
			"Automotodrom Brno",
			"Monster Energy Grand Prix České republiky",
			"CZECH REPUBLIC"
		},
		new string[]
		{
			"2017",
			"2'01.560",
			"Marc MÁRQUEZ (SPA)",
			"332.4",
			"173.7",
			"2526.25 ft.",
			"770 m.",
			"55.77 ft.",
			"17 m.",
			"8 - 10",
			"3.67 miles",
			"5.9 km",
			"23 Aug - 26 Aug",
			"Silverstone Circuit",
			"Octo British Grand Prix",
			"GREAT BRITAIN"
		},
		new string[]
		{
			"2016",
			"1'32.979",
			"Dani PEDROSA (SPA)",
			"299.5",
			"162.3",
			"1738.85 ft.",
			"530 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 10",
			"2.63 miles",
			"4.2 km",
			"06 Sep - 09 Sep",
			"Misano World Circuit Marco Simoncelli",
			"Tribul Mastercard Gran Premio di San Marino e della Riviera di Rimini",
			"ITALY"
		},
		new string[]
		{
			"2015",
			"1'48.120",
			"Jorge LORENZO (SPA)",
			"345.8",
			"167",
			"3175.85 ft.",
			"968 m.",
			"49.21 ft.",
			"15 m.",
			"10 - 7",
			"3.16 miles",
			"5.1 km",
			"20 Sep - 23 Sep",
			"MotorLand Aragon",
			"Gran Premio Movistar de Aragón",
			"SPAIN"
		},
		new string[]
		{
			"2014",
			"1'45.350",
			"Jorge LORENZO (SPA)",
			"314.3",
			"147.5",
			"2500.00 ft.",
			"762 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"2.98 miles",
			"4.8 km",
			"28 Oct - 31 Oct",
			"Twin Ring Motegi",
			"Motul Grand Prix of Japan",
			"JAPAN"
		},
		new string[]
		{
			"2013",
			"1'28.108",
			"Marc MÁRQUEZ (SPA)",
			"348",
			"177.6",
			"2952.76 ft.",
			"900 m.",
			"42.65 ft.",
			"13 m.",
			"7 - 5",
			"2.76 miles",
			"4.4 km",
			"25 Oct - 28 Oct",
			"Phillip Island",
			"Michelin Australian Motorcycle Grand Prix",
			"AUSTRALIA"
		},
		new string[]
		{
			"2015",
			"2'00.606",
			"Jorge LORENZO (SPA)",
			"339.6",
			"163.7",
			"3018.37 ft.",
			"920 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 10",
			"3.44 miles",
			"5.5 km",
			"01 Nov - 04 Nov",
			"Sepang International Circuit",
			"Shell Malaysia Motorcycle Grand Prix",
			"MALAYSIA"
		},
		new string[]
		{
			"2016",
			"1'31.171",
			"Jorge LORENZO (SPA)",
			"335.9",
			"157",
			"2874.02 ft.",
			"876 m.",
			"39.37 ft.",
			"12 m.",
			"9 - 5",
			"2.49 miles",
			"4.0 km",
			"15 Nov - 18 Nov",
			"Circuit Ricardo Tormo",
			"Gran Premio Motul de la Comunitat Valenciana",
			"SPAIN"
		}
	};

	/// <summary>
	/// Uses the same layout and row order. This is the fallback table, used for every IxraLiaSeason
	/// value other than 16, 17 and 18.
	/// </summary>
	private string[][] TrackStats_19 = new string[][]
	{
		new string[]
		{
			"2016",
			"1'54.927",
			"Jorge LORENZO (SPA)",
			"352.0",
			"166.6",
			"3503.94 ft.",
			"1068 m.",
			"39.37 ft.",
			"12 m.",
			"6 - 10",
			"3.34 miles",
			"5.4 km",
			"8 - 10 March 2019",
			"Losail International Circuit",
			"Grand Prix of Qatar",
			"QATAR"
		},
		new string[]
		{
			"2015",
			"1'39.019",
			"Valentino ROSSI (ITA)",
			"334.4",
			"172.7",
			"3530.18 ft.",
			"1076 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 9",
			"2.99 miles",
			"4.8 km",
			"29 - 31 March 2019",
			"Termas de Río Hondo",
			"Gran Premio Motul de la República Argentina",
			"ARGENTINA"
		},
		new string[]
		{
			"2014",
			"2'03.575",
			"Marc MÁRQUEZ (SPA)",
			"347.7",
			"158.4",
			"3937.01 ft.",
			"1200 m.",
			"49.21 ft.",
			"15 m.",
			"11 - 9",
			"3.43 miles",
			"5.5 km",
			"12 - 14 April 2019",
			"Circuit Of The Americas",
			"Red Bull Grand Prix of The Americas",
			"UNITED STATES"
		},
		new string[]
		{
			"2019",
			"1'38.051",
			"Marc MÁRQUEZ (SPA)",
			"295.9",
			"161.2",
			"1991.47 ft.",
			"607 m.",
			"36.09 ft.",
			"11 m.",
			"5 - 8",
			"2.75 miles",
			"4.4 km",
			"3 - 5 May 2019",
			"Circuito de Jerez",
			"Gran Premio Red Bull de España",
			"SPAIN"
		},
		new string[]
		{
			"2017",
			"1'32.309",
			"Maverick VIÑALES (SPA)",
			"316.6",
			"161.6",
			"2211.29 ft.",
			"674 m.",
			"42.659 ft.",
			"13 m.",
			"5 - 9",
			"2.65 miles",
			"4.2 km",
			"17 - 19 May 2019",
			"Le Mans",
			"Shark Helmets Grand Prix de France",
			"FRANCE"
		},
		new string[]
		{
			"2013",
			"1'47.639",
			"Marc MÁRQUEZ (SPA)",
			"356.5",
			"173.4",
			"3743.44 ft.",
			"1141 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 9",
			"3.26 miles",
			"5.2 km",
			"31 May - 02 Jun 2019",
			"Autodromo Internazionale del Mugello",
			"Gran Premio d'Italia Oakley",
			"ITALY"
		},
		new string[]
		{
			"2018",
			"1'40.021",
			"Jorge LORENZO (SPA)",
			"348.8",
			"164.4",
			"3435.04 ft.",
			"1047 m.",
			"39.37 ft.",
			"12 m.",
			"5 - 8",
			"2.94 miles",
			"4.7 km",
			"14 - 16 Jun 2019",
			"Circuit de Barcelona-Catalunya",
			"Gran Premi Monster Energy de Catalunya",
			"SPAIN"
		},
		new string[]
		{
			"2015",
			"1'33.617",
			"Marc MÁRQUEZ (SPA)",
			"319.8",
			"146.7",
			"15977.77 ft.",
			"487 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 12",
			"2.82 miles",
			"4.5 km",
			"28 - 30 Jun 2019",
			"TT Circuit Assen",
			"Motul TT Assen",
			"NETHERLANDS"
		},
		new string[]
		{
			"2017",
			"1'21.442",
			"Jonas FOLGER (ITA)",
			"298.2",
			"160.8",
			"2296.59 ft.",
			"700 m.",
			"39.37 ft.",
			"12 m.",
			"10 - 3",
			"2.28 miles",
			"3.7 km",
			"5 - 7 Jul 2019",
			"Sachsenring",
			"HJC Helmets Motorrad Grand Prix Deutschland",
			"GERMANY"
		},
		new string[]
		{
			"2016",
			"1'24.277",
			"Andrea IANNONE (ITA)",
			"316.5",
			"182.6",
			"2053.81 ft.",
			"626 m.",
			"42.65 ft.",
			"13 m.",
			"3 - 7",
			"2.68 miles",
			"4.3 km",
			"09 - 11 Aug 2019",
			"Red Bull Ring - Spielberg",
			"MYWORLD Motorrad Grand Prix von Österreich",
			"AUSTRIA"
		},
		new string[]
		{
			"2014",
			"1'56.027",
			"Dani PEDROSA (SPA)",
			"316.4",
			"165.5",
			"2086.61 ft.",
			"636 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"3.36 miles",
			"5.4 km",
			"2 - 4 Aug 2019",
			"Automotodrom Brno",
			"Monster Energy Grand Prix České republiky",
			"CZECH REPUBLIC"
		},
		new string[]
		{
			"2013",
			"2'01.560",
			"Dani PEDROSA (SPA)",
			"332.4",
			"TBA",
			"2526.25 ft.",
			"770 m.",
			"49.21 ft.",
			"15 m.",
			"8 - 10",
			"3.67 miles",
			"5.9 km",
			"23 - 25 Aug 2019",
			"Silverstone Circuit",
			"GoPRO British Grand Prix",
			"GREAT BRITAIN"
		},
		new string[]
		{
			"2018",
			"1'32.678",
			"Andrea DOVIZIOSO (ITA)",
			"299.5",
			"162.3",
			"1738.85 ft.",
			"530 m.",
			"45.93 ft.",
			"14 m.",
			"6 - 10",
			"2.63 miles",
			"4.2 km",
			"13 - 15 Sep 2019",
			"Misano World Circuit Marco Simoncelli",
			"Gran Premio OCTO di San Marino e della Riviera di Rimini",
			"ITALY"
		},
		new string[]
		{
			"2015",
			"1'48.120",
			"Jorge LORENZO (SPA)",
			"345.8",
			"167",
			"3175.85 ft.",
			"968 m.",
			"49.21 ft.",
			"15 m.",
			"10 - 7",
			"3.15 miles",
			"5.1 km",
			"20 - 22 Sep 2019",
			"MotorLand Aragon",
			"Gran Premio Michelin® de Aragón",
			"SPAIN"
		},
		new string[]
		{
			"2014",
			"1'45.350",
			"Jorge LORENZO (SPA)",
			"314.3",
			"162.2",
			"2500.00 ft.",
			"762 m.",
			"49.21 ft.",
			"15 m.",
			"6 - 8",
			"2.98 miles",
			"4.8 km",
			"18 - 20 Oct 2019",
			"Twin Ring Motegi",
			"Motul Grand Prix of Japan",
			"JAPAN"
		},
		new string[]
		{
			"2013",
			"1'28.108",
			"Marc MÁRQUEZ (SPA)",
			"348",
			"176.3",
			"2952.76 ft.",
			"900 m.",
			"42.65 ft.",
			"13 m.",
			"7 - 5",
			"2.76 miles",
			"4.4 km",
			"25 - 27 Oct 2019",
			"Phillip Island",
			"Pramac Generac Australian Motorcycle Grand Prix",
			"AUSTRALIA"
		},
		new string[]
		{
			"2015",
			"2'00.606",
			"Jorge LORENZO (SPA)",
			"339.6",
			"164.0",
			"3018.37 ft.",
			"920 m.",
			"52.49 ft.",
			"16 m.",
			"5 - 10",
			"3.44 miles",
			"5.5 km",
			"01 - 03 Nov 2019",
			"Sepang International Circuit",
			"Shell Malaysia Motorcycle Grand Prix",
			"MALAYSIA"
		},
		new string[]
		{
			"2016",
			"1'31.171",
			"Jorge LORENZO (SPA)",
			"335.9",
			"139.8",
			"2874.02 ft.",
			"876 m.",
			"39.37 ft.",
			"12 m.",
			"9 - 5",
			"2.49 miles",
			"4.0 km",
			"15 - 17 Nov 2019",
			"Circuit Ricardo Tormo",
			"Gran Premio Motul de la Comunitat Valenciana",
			"SPAIN"
		}
	};

	/// <summary>
	/// Picks one of the 18 circuits with equal chance and shows it through CircuitSelection.
	/// </summary>
	public void RandomCircuit()
	{
		// array[k] holds the circuit id whose case in CircuitSelection sets num to k, so the
		// random index is also the position in the asset-name lists. Every id from 1 to 18 appears
		// exactly once, which keeps the pick uniform. Adding a circuit means adding its id here
		// and growing both the array size and the Range bound.
		int[] array = new int[18];
		array[0] = 7;
		array[1] = 17;
		array[2] = 16;
		array[3] = 12;
		array[4] = 15;
		array[5] = 18;
		array[6] = 1;
		array[7] = 2;
		array[8] = 3;
		array[9] = 4;
		array[10] = 5;
		array[11] = 6;
		array[12] = 8;
		array[13] = 9;
		array[14] = 10;
		array[15] = 11;
		array[16] = 13;
		array[17] = 14;
		// The int overload of Random.Range excludes its upper bound, so num runs from 0 to 17. For
		// example, num 3 gives array[3] = 12, and CircuitSelection(12) sets num back to 3 and
		// reads row 11 of the season table.
		int num = UnityEngine.Random.Range(0, 18);
		this.CircuitSelection(array[num]);
	}

	/// <summary>
	/// Shows circuit cId, which is expected to be from 1 to 18. The switch chooses the asset-list
	/// index num, while TrackContent chooses the stats row separately as cId - 1. An id outside 1
	/// to 18 matches no case and keeps num at 0, but TrackContent then indexes a stats table with
	/// cId - 1 and throws IndexOutOfRangeException; cId 0, for example, reads index -1.
	/// </summary>
	public void CircuitSelection(int cId)
	{
		string text = "spain_catalunya";
		int num = 0;
		// Resets the top area to the normal block on every selection, whatever was showing before.
		this.TopNormalOjb.SetActive(true);
		this.TopNextOjb.SetActive(false);
		// Each case pairs an id with its asset-list position. The positions form a permutation of
		// 0 to 17, mirrored by the array in RandomCircuit, so the two must be changed together.
		switch (cId)
		{
		case 1:
			num = 6;
			text = "qatar";
			break;
		case 2:
			num = 7;
			text = "riohondo";
			break;
		case 3:
			num = 8;
			text = "austin";
			break;
		case 4:
			num = 9;
			text = "jerez";
			break;
		case 5:
			num = 10;
			text = "france";
			break;
		case 6:
			num = 11;
			text = "mugello";
			break;
		case 7:
			num = 0;
			text = "spain_catalunya";
			break;
		case 8:
			num = 12;
			text = "assen";
			break;
		case 9:
			num = 13;
			text = "sachsenring";
			break;
		case 10:
			num = 14;
			text = "spielberg";
			break;
		case 11:
			num = 15;
			text = "brno";
			break;
		case 12:
			num = 3;
			text = "silverstone";
			break;
		case 13:
			num = 16;
			text = "misano";
			break;
		case 14:
			num = 17;
			text = "aragon";
			break;
		case 15:
			num = 4;
			text = "japan";
			break;
		case 16:
			num = 2;
			text = "phillipisland";
			break;
		case 17:
			num = 1;
			text = "malaysia";
			break;
		case 18:
			num = 5;
			text = "valencia";
			break;
		}
		// Must run before SetLabel, because it fills the string fields that SetLabel reads. The
		// flag name it receives is stored in the Game circuit entry.
		this.TrackContent(cId, this.flagNameList[num]);
		this.SetLabel();
		// Resources.Load returns null for a missing path, and the as cast also gives null for an
		// asset that is not a Texture2D. A wrong list entry therefore leaves the widget with no
		// texture instead of throwing.
		this.texture.mainTexture = (Resources.Load("LoadingScreens/circutiBg/" + this.textureNameList[num]) as Texture2D);
		this.circuitTexture.mainTexture = (Resources.Load("LoadingScreens/circuit/" + this.circuitNameList[num]) as Texture2D);
		this.flagSprite.spriteName = this.flagNameList[num];
		// MakePixelPerfect resizes the widget to match the asset just assigned, so it has to
		// follow the spriteName and mainTexture assignments. The background texture is not resized
		// here.
		this.flagSprite.MakePixelPerfect();
		this.circuitTexture.MakePixelPerfect();
	}

	/// <summary>
	/// Copies the fields filled by TrackContent into the three label arrays. It is called only from
	/// CircuitSelection, right after TrackContent, so the labels always show the row just read.
	/// </summary>
	private void SetLabel()
	{
		// The top labels get the event title and circuit name, the same strings handed to
		// FillCircuit.
		this.TopLabels[0].text = this.toptitle;
		this.TopLabels[1].text = this.circuitloc;
		// The inside panel takes columns 12, 11, 10, 9, 8, 7, 6 and 5 of the row, in that order.
		this.InsidePanelLabels[0].text = this.circuitdate;
		this.InsidePanelLabels[1].text = this.lengthinkm;
		this.InsidePanelLabels[2].text = this.lengthinmiles;
		this.InsidePanelLabels[3].text = this.cornersnumber;
		this.InsidePanelLabels[4].text = this.widthinm;
		this.InsidePanelLabels[5].text = this.widthinft;
		this.InsidePanelLabels[6].text = this.longeststraightinm;
		this.InsidePanelLabels[7].text = this.longeststraightinft;
		// avespeed (column 4) comes before topspeed (column 3) here, the reverse of the table's
		// column order.
		this.MidLabels[0].text = this.avespeed;
		this.MidLabels[1].text = this.topspeed;
		// Columns 1, 2 and 0 give the record lap time, record holder and record year.
		this.MidLabels[2].text = this.circuitrecord;
		this.MidLabels[3].text = this.circuitrecordrider;
		this.MidLabels[4].text = this.circuitrecordyear;
	}

	/// <summary>
	/// Looks up the stats row for cId in the table chosen by BikeTables.IxraLiaSeason, spreads its
	/// columns into the fields, and then records the names in the shared Game circuit list.
	/// </summary>
	private void TrackContent(int cId, string flagName)
	{
		// Rows are ordered by circuit id starting at 1, so id 1 is row 0 and id 18 is row 17.
		int num = cId - 1;
		string[] array;
		// Seasons 16, 17 and 18 select their own tables. Any other value, 19 or 0 for example,
		// falls through to TrackStats_19.
		if (BikeTables.IxraLiaSeason == 16)
		{
			array = this.TrackStats_16[num];
		}
		else if (BikeTables.IxraLiaSeason == 17)
		{
			array = this.TrackStats_17[num];
		}
		else if (BikeTables.IxraLiaSeason == 18)
		{
			array = this.TrackStats_18[num];
		}
		else
		{
			array = this.TrackStats_19[num];
		}
		// Columns 0 to 14 of the row are copied, one per field. Moving a column in the tables
		// means changing the matching index here, or the labels will show the wrong value.
		this.circuitrecordyear = array[0];
		this.circuitrecord = array[1];
		this.circuitrecordrider = array[2];
		this.topspeed = array[3];
		this.avespeed = array[4];
		this.longeststraightinft = array[5];
		this.longeststraightinm = array[6];
		this.widthinft = array[7];
		this.widthinm = array[8];
		this.cornersnumber = array[9];
		this.lengthinmiles = array[10];
		this.lengthinkm = array[11];
		this.circuitdate = array[12];
		this.circuitloc = array[13];
		this.toptitle = array[14];
		// Passes the event title as trackName and the circuit name as trackSubName, the same
		// strings shown in TopLabels.
		this.FillCircuit(cId, this.toptitle, this.circuitloc, flagName);
	}

	/// <summary>
	/// Updates the first entry of the shared Game circuit list whose id equals circuitId. If no
	/// entry has that id, nothing changes and no error is raised.
	/// </summary>
	private void FillCircuit(int circuitId, string trackName, string trackSubName, string flagName)
	{
		// A linear scan over the list; Count is read again on each pass.
		for (int i = 0; i < Singleton<Game>.Instance.Circuit.Count; i++)
		{
			// These ids are the same 1-to-18 circuit ids used by CircuitSelection, not the
			// asset-list index num.
			if (Singleton<Game>.Instance.Circuit[i].id == circuitId)
			{
				Singleton<Game>.Instance.Circuit[i].trackName = trackName;
				Singleton<Game>.Instance.Circuit[i].trackSubName = trackSubName;
				Singleton<Game>.Instance.Circuit[i].flagName = flagName;
				// Stops at the first match, so a later entry with the same id keeps its old names.
				break;
			}
		}
	}
}
