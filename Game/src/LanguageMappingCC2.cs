using System.Collections.Generic;

/// <summary>
/// One country-to-language row. It is a value type, so each read from items or itemList gives a
/// copy, and changing that copy leaves the table untouched.
/// </summary>
public struct LanguageMappingCC2Item
{
    /// <summary>
    /// Two-letter uppercase country code, as in the rows below, e.g. "DE". A case-sensitive match
    /// on "de" would find no row.
    /// </summary>
    public string CC2;   
    /// <summary>
    /// The game's language number for that country. Many countries share one number: AR, BO, CL, ES
    /// and MX all give 5, while most rows give 1.
    /// </summary>
    public int languageId;
}

/// <summary>
/// Static table from a country code to a language number. Only countries listed in items have a
/// mapping here; any other code has no row.
/// </summary>
public static class LanguageMappingCC2
{
	/// <summary>
	/// Stays null until itemList is first read, then holds the list built from items.
	/// </summary>
	private static List<LanguageMappingCC2Item> _itemList = null; 
	
	/// <summary>
	/// One row per country, sorted by CC2, with no code repeated. Keep new rows in order and check
	/// the code is not already present, since two rows for one code would give that country two
	/// language numbers. The trailing comments are only a reading aid; the code never reads them.
	/// The field is public and not readonly, so any caller can swap the array or overwrite a row.
	/// </summary>
	public static LanguageMappingCC2Item[] items = 
	{ 
	    new LanguageMappingCC2Item(){ CC2="AE", languageId=1 }, /*AE ARE United Arab Emirates*/
	    new LanguageMappingCC2Item(){ CC2="AG", languageId=1 }, /*AG ATG Antigua and Barbuda*/
	    new LanguageMappingCC2Item(){ CC2="AI", languageId=1 }, /*AI AIA Anguilla*/
	    new LanguageMappingCC2Item(){ CC2="AL", languageId=1 }, /*AL ALB Albania*/
	    new LanguageMappingCC2Item(){ CC2="AM", languageId=6 }, /*AM ARM Armenia*/
	    new LanguageMappingCC2Item(){ CC2="AO", languageId=1 }, /*AO AGO Angola*/
	    new LanguageMappingCC2Item(){ CC2="AR", languageId=5 }, /*AR ARG Argentina*/
	    new LanguageMappingCC2Item(){ CC2="AT", languageId=4 }, /*AT AUT Austria*/
	    new LanguageMappingCC2Item(){ CC2="AU", languageId=1 }, /*AU AUS Australia*/
	    new LanguageMappingCC2Item(){ CC2="AZ", languageId=6 }, /*AZ AZE Azerbaijan*/	    
	    new LanguageMappingCC2Item(){ CC2="BB", languageId=1 }, /*BB BRB Barbados*/
	    new LanguageMappingCC2Item(){ CC2="BE", languageId=2 }, /*BE BEL Belgium*/
	    new LanguageMappingCC2Item(){ CC2="BF", languageId=2 }, /*BF BFA Burkina Faso*/
	    new LanguageMappingCC2Item(){ CC2="BG", languageId=1 }, /*BG BGR Bulgaria*/
	    new LanguageMappingCC2Item(){ CC2="BH", languageId=1 }, /*BH BHR Bahrain*/
	    new LanguageMappingCC2Item(){ CC2="BJ", languageId=2 }, /*BJ BEN Benin*/
	    new LanguageMappingCC2Item(){ CC2="BM", languageId=1 }, /*BM BMU Bermuda*/
	    new LanguageMappingCC2Item(){ CC2="BN", languageId=9 }, /*BN BRN Brunei*/
	    new LanguageMappingCC2Item(){ CC2="BO", languageId=5 }, /*BO BOL Bolivia, Plurinational State of [BO] Bolivia (Plurinational State of)*/
	    new LanguageMappingCC2Item(){ CC2="BR", languageId=7 }, /*BR BRA Brazil*/
	    new LanguageMappingCC2Item(){ CC2="BS", languageId=1 }, /*BS BHS Bahamas*/
	    new LanguageMappingCC2Item(){ CC2="BT", languageId=1 }, /*BT BTN Bhutan*/
	    new LanguageMappingCC2Item(){ CC2="BW", languageId=1 }, /*BW BWA Botswana*/
	    new LanguageMappingCC2Item(){ CC2="BY", languageId=6 }, /*BY BLR Belarus*/
	    new LanguageMappingCC2Item(){ CC2="BZ", languageId=1 }, /*BZ BLZ Belize*/
	    
	    new LanguageMappingCC2Item(){ CC2="CA", languageId=1 }, /*CA CAN Canada*/
	    new LanguageMappingCC2Item(){ CC2="CG", languageId=1 }, /*CG COG Congo*/
	    new LanguageMappingCC2Item(){ CC2="CH", languageId=2 }, /*CH CHE Switzerland*/
	    new LanguageMappingCC2Item(){ CC2="CL", languageId=5 }, /*CL CHL Chile*/
	    new LanguageMappingCC2Item(){ CC2="CN", languageId=8 }, /*CN CHN China*/
	    new LanguageMappingCC2Item(){ CC2="CO", languageId=5 }, /*CO COL Colombia*/
	    new LanguageMappingCC2Item(){ CC2="CR", languageId=5 }, /*CR CRI Costa Rica*/
	    new LanguageMappingCC2Item(){ CC2="CV", languageId=7 }, /*CV CPV Cape Verde*/
	    new LanguageMappingCC2Item(){ CC2="CY", languageId=1 }, /*CY CYP Cyprus*/
	    new LanguageMappingCC2Item(){ CC2="CZ", languageId=1 }, /*CZ CZE Czechia*/
	    
	    new LanguageMappingCC2Item(){ CC2="DE", languageId=4 }, /*DE DEU Germany*/
	    new LanguageMappingCC2Item(){ CC2="DK", languageId=1 }, /*DK DNK Denmark*/
	    new LanguageMappingCC2Item(){ CC2="DM", languageId=1 }, /*DM DMA Dominica*/
	    new LanguageMappingCC2Item(){ CC2="DO", languageId=1 }, /*DO DOM Dominican Republic*/
	    new LanguageMappingCC2Item(){ CC2="DZ", languageId=1 }, /*DZ DZA Algeria*/

	    new LanguageMappingCC2Item(){ CC2="EC", languageId=5 }, /*EC ECU Ecuador*/
	    new LanguageMappingCC2Item(){ CC2="EE", languageId=1 }, /*EE EST Estonia*/
	    new LanguageMappingCC2Item(){ CC2="EG", languageId=1 }, /*EG EGY Egypt*/
	    new LanguageMappingCC2Item(){ CC2="ES", languageId=5 }, /*ES ESP Spain*/

	    new LanguageMappingCC2Item(){ CC2="FI", languageId=1 }, /*FI FIN Finland*/
	    new LanguageMappingCC2Item(){ CC2="FJ", languageId=1 }, /*FJ FJI Fiji*/
	    new LanguageMappingCC2Item(){ CC2="FM", languageId=1 }, /*FM FSM Micronesia, Federated States of [FM] Micronesia (Federated States of)*/
	    new LanguageMappingCC2Item(){ CC2="FR", languageId=2 }, /*FR FRA France*/
	    
	    new LanguageMappingCC2Item(){ CC2="GB", languageId=1 }, /*GB GBR United Kingdom*/
	    new LanguageMappingCC2Item(){ CC2="GD", languageId=1 }, /*GD GRD Grenada*/
	    new LanguageMappingCC2Item(){ CC2="GH", languageId=1 }, /*GH GHA Ghana*/
	    new LanguageMappingCC2Item(){ CC2="GM", languageId=1 }, /*GM GMB Gambia*/
	    new LanguageMappingCC2Item(){ CC2="GR", languageId=1 }, /*GR GRC Greece*/
	    new LanguageMappingCC2Item(){ CC2="GT", languageId=5 }, /*GT GTM Guatemala*/	    
	    new LanguageMappingCC2Item(){ CC2="GW", languageId=7 }, /*GW GNB Guinea-Bissau*/
	    new LanguageMappingCC2Item(){ CC2="GY", languageId=1 }, /*GY GUY Guyana*/

	    new LanguageMappingCC2Item(){ CC2="HK", languageId=1 }, /*HK HKG Hong Kong*/
	    new LanguageMappingCC2Item(){ CC2="HN", languageId=5 }, /*HN HND Honduras*/
	    new LanguageMappingCC2Item(){ CC2="HR", languageId=1 }, /*HR HRV Croatia*/
	    new LanguageMappingCC2Item(){ CC2="HU", languageId=1 }, /*HU HUN Hungary*/

	    new LanguageMappingCC2Item(){ CC2="ID", languageId=9 }, /*ID IDN Indonesia*/
	    new LanguageMappingCC2Item(){ CC2="IE", languageId=1 }, /*IE IRL Ireland*/
	    new LanguageMappingCC2Item(){ CC2="IL", languageId=1 }, /*IL ISR Israel*/
	    new LanguageMappingCC2Item(){ CC2="IN", languageId=1 }, /*IN IND India*/
	    new LanguageMappingCC2Item(){ CC2="IS", languageId=1 }, /*IS ISL Iceland*/
	    new LanguageMappingCC2Item(){ CC2="IT", languageId=3 }, /*IT ITA Italy*/

	    new LanguageMappingCC2Item(){ CC2="JM", languageId=1 }, /*JM JAM Jamaica*/
	    new LanguageMappingCC2Item(){ CC2="JO", languageId=1 }, /*JO JOR Jordan*/
	    new LanguageMappingCC2Item(){ CC2="JP", languageId=11 }, /*JP JPN Japan*/
	    
	    new LanguageMappingCC2Item(){ CC2="KE", languageId=1 }, /*KE KEN Kenya*/
	    new LanguageMappingCC2Item(){ CC2="KG", languageId=6 }, /*KG KGZ Kyrgyzstan*/
	    new LanguageMappingCC2Item(){ CC2="KH", languageId=1 }, /*KH KHM Cambodia*/
	    new LanguageMappingCC2Item(){ CC2="KN", languageId=1 }, /*KN KNA Saint Kitts and Nevis*/
	    new LanguageMappingCC2Item(){ CC2="KR", languageId=10 }, /*KR KOR Korea, Republic of [KR] Korea (the Republic of)*/
	    new LanguageMappingCC2Item(){ CC2="KW", languageId=1 }, /*KW KWT Kuwait*/
	    new LanguageMappingCC2Item(){ CC2="KY", languageId=1 }, /*KY CYM Cayman Islands (the)*/
	    new LanguageMappingCC2Item(){ CC2="KZ", languageId=6 }, /*KZ KAZ Kazakhstan*/

	    new LanguageMappingCC2Item(){ CC2="LA", languageId=1 }, /*LA LAO Lao People's Democratic Republic (the) [LA] Lao People's Democratic Republic (the)*/
	    new LanguageMappingCC2Item(){ CC2="LB", languageId=1 }, /*LB LBN Lebanon*/
	    new LanguageMappingCC2Item(){ CC2="LC", languageId=1 }, /*LC LCA Saint Lucia*/
	    new LanguageMappingCC2Item(){ CC2="LK", languageId=1 }, /*LK LKA Sri Lanka*/
	    new LanguageMappingCC2Item(){ CC2="LR", languageId=1 }, /*LR LBR Liberia*/
	    new LanguageMappingCC2Item(){ CC2="LT", languageId=1 }, /*LT LTU Lithuania*/
	    new LanguageMappingCC2Item(){ CC2="LU", languageId=2 }, /*LU LUX Luxembourg*/
	    new LanguageMappingCC2Item(){ CC2="LV", languageId=1 }, /*LV LVA Latvia*/

	    new LanguageMappingCC2Item(){ CC2="MD", languageId=1 }, /*MD MDA Moldova*/
	    new LanguageMappingCC2Item(){ CC2="MG", languageId=2 }, /*MG MDG Madagascar*/
	    new LanguageMappingCC2Item(){ CC2="MK", languageId=1 }, /*MK MKD North Macedonia [MK] Macedonia*/
	    new LanguageMappingCC2Item(){ CC2="ML", languageId=2 }, /*ML MLI Mali*/
	    new LanguageMappingCC2Item(){ CC2="MN", languageId=1 }, /*MN MNG Mongolia*/
	    new LanguageMappingCC2Item(){ CC2="MO", languageId=8 }, /*MO MAC Macao*/
	    new LanguageMappingCC2Item(){ CC2="MR", languageId=1 }, /*MR MRT Mauritania*/
	    new LanguageMappingCC2Item(){ CC2="MS", languageId=1 }, /*MS MSR Montserrat*/
	    new LanguageMappingCC2Item(){ CC2="MT", languageId=1 }, /*MT MLT Malta*/
	    new LanguageMappingCC2Item(){ CC2="MU", languageId=2 }, /*MU MUS Mauritius*/
	    new LanguageMappingCC2Item(){ CC2="MW", languageId=1 }, /*MW MWI Malawi*/
	    new LanguageMappingCC2Item(){ CC2="MX", languageId=5 }, /*MX MEX Mexico*/
	    new LanguageMappingCC2Item(){ CC2="MY", languageId=9 }, /*MY MYS Malaysia*/
	    new LanguageMappingCC2Item(){ CC2="MZ", languageId=7 }, /*MZ MOZ Mozambique*/
	    
	    new LanguageMappingCC2Item(){ CC2="NA", languageId=1 }, /*NA NAM Namibia*/
	    new LanguageMappingCC2Item(){ CC2="NE", languageId=2 }, /*NE NER Niger (the)*/
	    new LanguageMappingCC2Item(){ CC2="NG", languageId=1 }, /*NG NGA Nigeria*/
	    new LanguageMappingCC2Item(){ CC2="NI", languageId=5 }, /*NI NIC Nicaragua*/
	    new LanguageMappingCC2Item(){ CC2="NL", languageId=1 }, /*NL NLD Netherlands (the)*/
	    new LanguageMappingCC2Item(){ CC2="NO", languageId=1 }, /*NO NOR Norway*/
	    new LanguageMappingCC2Item(){ CC2="NP", languageId=1 }, /*NP NPL Nepal*/
	    new LanguageMappingCC2Item(){ CC2="NZ", languageId=1 }, /*NZ NZL New Zealand*/

	    new LanguageMappingCC2Item(){ CC2="OM", languageId=1 }, /*OM OMN Oman*/
	    
	    new LanguageMappingCC2Item(){ CC2="PA", languageId=5 }, /*PA PAN Panama*/
	    new LanguageMappingCC2Item(){ CC2="PE", languageId=5 }, /*PE PER Peru*/
	    new LanguageMappingCC2Item(){ CC2="PG", languageId=1 }, /*PG PNG Papua New Guinea*/
	    new LanguageMappingCC2Item(){ CC2="PH", languageId=1 }, /*PH PHL Philippines (the)*/
	    new LanguageMappingCC2Item(){ CC2="PK", languageId=1 }, /*PK PAK Pakistan*/
	    new LanguageMappingCC2Item(){ CC2="PL", languageId=1 }, /*PL POL Poland*/
	    new LanguageMappingCC2Item(){ CC2="PT", languageId=7 }, /*PT PRT Portugal*/
	    new LanguageMappingCC2Item(){ CC2="PW", languageId=1 }, /*PW PLW Palau*/
	    new LanguageMappingCC2Item(){ CC2="PY", languageId=5 }, /*PY PRY Paraguay*/
	    
	    new LanguageMappingCC2Item(){ CC2="QA", languageId=1 }, /*QA QAT Qatar*/
	    
	    new LanguageMappingCC2Item(){ CC2="RO", languageId=1 }, /*RO ROU Romania*/
	    new LanguageMappingCC2Item(){ CC2="RU", languageId=6 }, /*RU RUS Russian Federation (the)*/

	    new LanguageMappingCC2Item(){ CC2="SA", languageId=1 }, /*SA SAU Saudi Arabia*/
	    new LanguageMappingCC2Item(){ CC2="SB", languageId=1 }, /*SB SLB Solomon Islands*/
	    new LanguageMappingCC2Item(){ CC2="SC", languageId=2 }, /*SC SYC Seychelles*/
	    new LanguageMappingCC2Item(){ CC2="SE", languageId=1}, /*SE SWE Sweden*/
	    new LanguageMappingCC2Item(){ CC2="SG", languageId=1 }, /*SG SGP Singapore*/
	    new LanguageMappingCC2Item(){ CC2="SI", languageId=1 }, /*SI SVN Slovenia*/
	    new LanguageMappingCC2Item(){ CC2="SK", languageId=1 }, /*SK SVK Slovakia*/
	    new LanguageMappingCC2Item(){ CC2="SL", languageId=1 }, /*SL SLE Sierra Leone*/
	    new LanguageMappingCC2Item(){ CC2="SN", languageId=1 }, /*SN SEN Senegal*/
	    new LanguageMappingCC2Item(){ CC2="SR", languageId=2 }, /*SR SUR Suriname*/
	    new LanguageMappingCC2Item(){ CC2="ST", languageId=7 }, /*ST STP Sao Tome and Principe*/
	    new LanguageMappingCC2Item(){ CC2="SV", languageId=5 }, /*SV SLV El Salvador*/
	    new LanguageMappingCC2Item(){ CC2="SZ", languageId=1 }, /*SZ SWZ Eswatini [SZ]*/

	    new LanguageMappingCC2Item(){ CC2="TC", languageId=1 }, /*TC TCA Turks and Caicos Islands (the)*/
	    new LanguageMappingCC2Item(){ CC2="TD", languageId=1 }, /*TD TCD Chad*/
	    new LanguageMappingCC2Item(){ CC2="TH", languageId=1 }, /*TH THA Thailand*/
	    new LanguageMappingCC2Item(){ CC2="TJ", languageId=6 }, /*TJ TJK Tajikistan*/
	    new LanguageMappingCC2Item(){ CC2="TM", languageId=6 }, /*TM TKM Turkmenistan*/
	    new LanguageMappingCC2Item(){ CC2="TN", languageId=1 }, /*TN TUN Tunisia*/
	    new LanguageMappingCC2Item(){ CC2="TR", languageId=1 }, /*TR TUR Turkey*/
	    new LanguageMappingCC2Item(){ CC2="TT", languageId=1 }, /*TT TTO Trinidad and Tobago*/
	    new LanguageMappingCC2Item(){ CC2="TW", languageId=8 }, /*TW TWN Taiwan (Province of China) [TW] Taiwan*/
	    new LanguageMappingCC2Item(){ CC2="TZ", languageId=1 }, /*TZ TZA Tanzania, the United Republic of [TZ] Tanzania, United Republic of*/
	    
	    new LanguageMappingCC2Item(){ CC2="UA", languageId=6 }, /*UA UKR Ukraine*/
	    new LanguageMappingCC2Item(){ CC2="UG", languageId=1 }, /*UG UGA Uganda*/
	    new LanguageMappingCC2Item(){ CC2="US", languageId=1 }, /*US USA United States of America (the) [US] United States*/
	    new LanguageMappingCC2Item(){ CC2="UY", languageId=5 }, /*UY URY Uruguay*/
	    new LanguageMappingCC2Item(){ CC2="UZ", languageId=6 }, /*UZ UZB Uzbekistan*/
	    
	    new LanguageMappingCC2Item(){ CC2="VC", languageId=1 }, /*VC VCT Saint Vincent and the Grenadines*/
	    new LanguageMappingCC2Item(){ CC2="VE", languageId=5 }, /*VE VEN Venezuela, Bolivarian Republic of [VE] Venezuela (Bolivarian Republic of)*/
	    new LanguageMappingCC2Item(){ CC2="VG", languageId=1 }, /*VG VGB Virgin Islands (British)*/
	    new LanguageMappingCC2Item(){ CC2="VN", languageId=13 }, /*VN VNM Viet Nam*/
	    
	    new LanguageMappingCC2Item(){ CC2="YE", languageId=1 }, /*YE YEM Yemen*/

	    new LanguageMappingCC2Item(){ CC2="ZA", languageId=1 }, /*ZA ZAF South Africa*/
	    new LanguageMappingCC2Item(){ CC2="ZW", languageId=1 }, /*ZW ZWE Zimbabwe*/
	};
	/// <summary>
	/// Built once, on first read, as a copy of items. After that, a swapped array or an overwritten
	/// row in items does not reach this list. Adding or removing through the list does not change
	/// items either. Edit items before the first read if both views must agree.
	/// </summary>
	public static List<LanguageMappingCC2Item> itemList { get { if (_itemList == null) { _itemList = new List<LanguageMappingCC2Item>(items); } return _itemList; } }
 }
