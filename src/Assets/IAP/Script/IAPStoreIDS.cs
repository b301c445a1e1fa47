/// <summary>
/// Holds string constants for the app's build identifier, its store products, a virtual currency
/// and a set of characters; the class has no logic or state.
/// </summary>
public class IAPStoreIDS 
{
 
	/// <summary>
	/// Being const, these values are copied into each calling assembly at compile time, so changing
	/// one requires rebuilding those callers.
	/// </summary>
	public const string BUILD_ID = "com.ralvetro.twistedblockz";

	/// <summary>
	/// This and the two pack IDs below start with a dot, so appending one to BUILD_ID gives a
	/// dotted ID ending in, for example, ".removead".
	/// </summary>
	public const string REMOVE_AD = ".removead"; 
	public const string VIRTUAL_CURRENCY_PACK_1 = ".currency_pack_1"; 
	public const string VIRTUAL_CURRENCY_PACK_2 = ".currency_pack_2";
		
	/// <summary>
	/// Unlike the three IDs above, this ID and the character IDs have no leading dot.
	/// </summary>
	public const string VIRTUAL_CURRENCY = "virtual_currency";
	/// <summary>
	/// Each character ID is "char" followed by the number in the constant's name. They come in two
	/// runs, 0 to 29 and 100 to 119, fifty in all.
	/// </summary>
	public const string CHARACTER_0 =	"char0";
	public const string CHARACTER_1 =	"char1";
	public const string CHARACTER_2 =	"char2";
	public const string CHARACTER_3 =	"char3";
	public const string CHARACTER_4 =	"char4";
	public const string CHARACTER_5 =	"char5";
	public const string CHARACTER_6 =	"char6";
	public const string CHARACTER_7 =	"char7";
	public const string CHARACTER_8 =	"char8";
	public const string CHARACTER_9 =	"char9";
	public const string CHARACTER_10 =	"char10";
	public const string CHARACTER_11 =	"char11";
	public const string CHARACTER_12 =	"char12";
	public const string CHARACTER_13 =	"char13";
	public const string CHARACTER_14 =	"char14";
	public const string CHARACTER_15 =	"char15";
	public const string CHARACTER_16 =	"char16";
	public const string CHARACTER_17 =	"char17";
	public const string CHARACTER_18 =	"char18";
	public const string CHARACTER_19 =	"char19";
	public const string CHARACTER_20 =	"char20";
	public const string CHARACTER_21 =	"char21";
	public const string CHARACTER_22 =	"char22";
	public const string CHARACTER_23 =	"char23";
	public const string CHARACTER_24 =	"char24";
	public const string CHARACTER_25 =	"char25";
	public const string CHARACTER_26 =	"char26";
	public const string CHARACTER_27 =	"char27";
	public const string CHARACTER_28 =	"char28";
	public const string CHARACTER_29 =	"char29";
	/// <summary>
	/// The second run starts at 100, and no IDs from 30 to 99 are defined.
	/// </summary>
	public const string CHARACTER_100 =	"char100";
	public const string CHARACTER_101 =	"char101";
	public const string CHARACTER_102 =	"char102";
	public const string CHARACTER_103 =	"char103";
	public const string CHARACTER_104 =	"char104";
	public const string CHARACTER_105 =	"char105";
	public const string CHARACTER_106 =	"char106";
	public const string CHARACTER_107 =	"char107";
	public const string CHARACTER_108 =	"char108";
	public const string CHARACTER_109 =	"char109";
	public const string CHARACTER_110 =	"char110";
	public const string CHARACTER_111 =	"char111";
	public const string CHARACTER_112 =	"char112";
	public const string CHARACTER_113 =	"char113";
	public const string CHARACTER_114 =	"char114";
	public const string CHARACTER_115 =	"char115";
	public const string CHARACTER_116 =	"char116";
	public const string CHARACTER_117 =	"char117";
	public const string CHARACTER_118 =	"char118";
	public const string CHARACTER_119 =	"char119";
}
