/*
 * Holds the app's Android resource identifiers. Styleable's static constructor fills one int array
 * per styleable, each listing attribute resource ids in the order that a TypedArray from
 * ObtainStyledAttributes indexes them. Xml exposes const ids for XML resources. Each nested class
 * ends its static constructor with ResourceIdManager.UpdateIdValues, after its own assignments,
 * and has only a private constructor, so it is used purely through static members.
 */
using Android.Runtime;

namespace Ixdatec.Viva.Droid
{
	public partial class Resource
	{
		public partial class Styleable
		{
			/// <summary>
			/// Runs once, on first access to a static member of Styleable, so every array below is
			/// created a single time and then shared by all readers. Changing an element in place
			/// would change it for every later ObtainStyledAttributes call that passes that array.
			/// </summary>
			static Styleable ()
			{
				// Holds 29 ids. An attribute's position here is its index in the TypedArray
				// obtained with this array, so the first entry 2130903093 is read at index 0 and
				// the last, 2130903682, at index 28. Inserting or removing an entry shifts every
				// later index.
				ActionBar = new int[] { 
					2130903093,
					2130903100,
					2130903101,
					2130903232,
					2130903233,
					2130903234,
					2130903235,
					2130903236,
					2130903237,
					2130903263,
					2130903272,
					2130903273,
					2130903293,
					2130903355,
					2130903361,
					2130903367,
					2130903368,
					2130903371,
					2130903383,
					2130903396,
					2130903453,
					2130903487,
					2130903512,
					2130903519,
					2130903520,
					2130903586,
					2130903589,
					2130903672,
					2130903682};
				
				// A single entry, so the TypedArray it yields holds one value at index 0. 16842931
				// also opens CoordinatorLayout_Layout and LinearLayoutCompat_Layout, where it is
				// likewise read at index 0.
				ActionBarLayout = new int[] { 
					16842931};
				
				ActionMenuItemView = new int[] { 
					16843071};
				
				ActionMenuView = new int[] { 
					-1};
				
				// Shares five ids with ActionBar but not their positions. 2130903100 is index 1 in
				// both, while 2130903355 is index 13 in ActionBar and 3 here, and 2130903682 is 28
				// there and 5 here, so indexes from one array cannot be used with the other.
				ActionMode = new int[] { 
					2130903093,
					2130903100,
					2130903201,
					2130903355,
					2130903589,
					2130903682};
				
				ActivityChooserView = new int[] { 
					2130903312,
					2130903384};
				
				// Eight ids in ascending order: the single smaller value 16842994 comes first at
				// index 0, and the seven larger ones follow at indexes 1 to 7.
				AlertDialog = new int[] { 
					16842994,
					2130903143,
					2130903144,
					2130903441,
					2130903442,
					2130903484,
					2130903552,
					2130903554};
				
				// Holds the same six values in the same order as StateListDrawable, so index 4
				// means 16843532 in both. They are still separate array objects, and editing one
				// leaves the other unchanged.
				AnimatedStateListDrawableCompat = new int[] { 
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533};
				
				AnimatedStateListDrawableItem = new int[] { 
					16842960,
					16843161};
				
				// 16843161 sits at index 0 here and in StateListDrawableItem but at index 1 in
				// AnimatedStateListDrawableItem, so each array needs its own index for it.
				AnimatedStateListDrawableTransition = new int[] { 
					16843161,
					16843849,
					16843850,
					16843851};
				
				AppBarLayout = new int[] { 
					16842964,
					16843919,
					16844096,
					2130903293,
					2130903313,
					2130903433,
					2130903434,
					2130903580};
				
				AppBarLayoutStates = new int[] { 
					2130903574,
					2130903575,
					2130903577,
					2130903578};
				
				// Kept apart from AppBarLayout's eight ids, so it is read through its own call
				// with only indexes 0 and 1.
				AppBarLayout_Layout = new int[] { 
					2130903431,
					2130903432};
				
				AppCompatImageView = new int[] { 
					16843033,
					2130903566,
					2130903670,
					2130903671};
				
				AppCompatSeekBar = new int[] { 
					16843074,
					2130903667,
					2130903668,
					2130903669};
				
				AppCompatTextHelper = new int[] { 
					16842804,
					16843117,
					16843118,
					16843119,
					16843120,
					16843666,
					16843667};
				
				// Holds 21 ids. Like AppCompatTextHelper, Chip, MaterialTextView, ThemeEnforcement
				// and Tooltip, it starts with 16842804, which therefore reads at index 0 in each
				// of them.
				AppCompatTextView = new int[] { 
					16842804,
					2130903088,
					2130903089,
					2130903090,
					2130903091,
					2130903092,
					2130903277,
					2130903278,
					2130903279,
					2130903280,
					2130903282,
					2130903283,
					2130903284,
					2130903285,
					2130903335,
					2130903338,
					2130903346,
					2130903416,
					2130903435,
					2130903625,
					2130903653};
				
				// Holds 125 ids, the largest array here. 16842839 and 16842926 take indexes 0 and
				// 1, so 2130903040 is read at index 2 and the final 2130903723 at index 124.
				AppCompatTheme = new int[] { 
					16842839,
					16842926,
					2130903040,
					2130903041,
					2130903042,
					2130903043,
					2130903044,
					2130903045,
					2130903046,
					2130903047,
					2130903048,
					2130903049,
					2130903050,
					2130903051,
					2130903052,
					2130903054,
					2130903055,
					2130903056,
					2130903057,
					2130903058,
					2130903059,
					2130903060,
					2130903061,
					2130903062,
					2130903063,
					2130903064,
					2130903065,
					2130903066,
					2130903067,
					2130903068,
					2130903069,
					2130903070,
					2130903074,
					2130903075,
					2130903076,
					2130903077,
					2130903078,
					2130903087,
					2130903120,
					2130903136,
					2130903137,
					2130903138,
					2130903139,
					2130903140,
					2130903146,
					2130903147,
					2130903165,
					2130903172,
					2130903208,
					2130903209,
					2130903210,
					2130903211,
					2130903212,
					2130903213,
					2130903214,
					2130903221,
					2130903222,
					2130903229,
					2130903244,
					2130903269,
					2130903270,
					2130903271,
					2130903274,
					2130903276,
					2130903288,
					2130903289,
					2130903290,
					2130903291,
					2130903292,
					2130903367,
					2130903382,
					2130903437,
					2130903438,
					2130903439,
					2130903440,
					2130903443,
					2130903444,
					2130903445,
					2130903446,
					2130903447,
					2130903448,
					2130903449,
					2130903450,
					2130903451,
					2130903499,
					2130903500,
					2130903501,
					2130903511,
					2130903513,
					2130903523,
					2130903525,
					2130903526,
					2130903527,
					2130903538,
					2130903539,
					2130903540,
					2130903541,
					2130903563,
					2130903564,
					2130903597,
					2130903636,
					2130903638,
					2130903639,
					2130903640,
					2130903642,
					2130903643,
					2130903644,
					2130903645,
					2130903648,
					2130903649,
					2130903684,
					2130903685,
					2130903686,
					2130903687,
					2130903712,
					2130903714,
					2130903715,
					2130903716,
					2130903717,
					2130903718,
					2130903719,
					2130903720,
					2130903721,
					2130903722,
					2130903723};
				
				Badge = new int[] { 
					2130903094,
					2130903104,
					2130903106,
					2130903369,
					2130903478,
					2130903489,
					2130903711};
				
				BottomAppBar = new int[] { 
					2130903102,
					2130903293,
					2130903323,
					2130903324,
					2130903325,
					2130903326,
					2130903327,
					2130903362,
					2130903493,
					2130903495,
					2130903496};
				
				BottomNavigationView = new int[] { 
					2130903102,
					2130903293,
					2130903388,
					2130903391,
					2130903393,
					2130903394,
					2130903397,
					2130903409,
					2130903410,
					2130903411,
					2130903415,
					2130903482};
				
				// Holds 13 ids. The pair 2130903543 and 2130903546 here also appears in Chip,
				// FloatingActionButton, MaterialButton, MaterialCardView, ShapeableImageView,
				// TextInputLayout and MaterialShape.
				BottomSheetBehavior_Layout = new int[] { 
					16843840,
					2130903102,
					2130903110,
					2130903111,
					2130903112,
					2130903113,
					2130903114,
					2130903116,
					2130903117,
					2130903118,
					2130903350,
					2130903543,
					2130903546};
				
				ButtonBarLayout = new int[] { 
					2130903079};
				
				CardView = new int[] { 
					16843071,
					16843072,
					2130903157,
					2130903158,
					2130903159,
					2130903161,
					2130903162,
					2130903163,
					2130903238,
					2130903239,
					2130903240,
					2130903241,
					2130903242};
				
				// Holds 41 ids, six of them smaller values at indexes 0 to 5. The recurring pair
				// 2130903543 and 2130903546 lands at indexes 36 and 37 here but at 0 and 1 in
				// MaterialShape.
				Chip = new int[] { 
					16842804,
					16842904,
					16842923,
					16843039,
					16843087,
					16843237,
					2130903168,
					2130903169,
					2130903170,
					2130903171,
					2130903173,
					2130903174,
					2130903175,
					2130903177,
					2130903178,
					2130903179,
					2130903180,
					2130903181,
					2130903182,
					2130903183,
					2130903188,
					2130903189,
					2130903190,
					2130903192,
					2130903194,
					2130903195,
					2130903196,
					2130903197,
					2130903198,
					2130903199,
					2130903200,
					2130903304,
					2130903360,
					2130903372,
					2130903376,
					2130903530,
					2130903543,
					2130903546,
					2130903550,
					2130903650,
					2130903654};
				
				ChipGroup = new int[] { 
					2130903167,
					2130903184,
					2130903185,
					2130903186,
					2130903542,
					2130903555,
					2130903556};
				
				CollapsingToolbarLayout = new int[] { 
					2130903204,
					2130903205,
					2130903243,
					2130903314,
					2130903315,
					2130903316,
					2130903317,
					2130903318,
					2130903319,
					2130903320,
					2130903480,
					2130903532,
					2130903534,
					2130903581,
					2130903672,
					2130903673,
					2130903683};
				
				CollapsingToolbarLayout_Layout = new int[] { 
					2130903426,
					2130903427};
				
				// 16843173 is index 0 both here and in GradientColorItem, so the same index reads
				// it from either array. 2130903080 follows at index 2.
				ColorStateListItem = new int[] { 
					16843173,
					16843551,
					2130903080};
				
				CompoundButton = new int[] { 
					16843015,
					2130903141,
					2130903148,
					2130903149};
				
				CoordinatorLayout = new int[] { 
					2130903412,
					2130903579};
				
				CoordinatorLayout_Layout = new int[] { 
					16842931,
					2130903423,
					2130903424,
					2130903425,
					2130903428,
					2130903429,
					2130903430};
				
				DrawerArrowToggle = new int[] { 
					2130903085,
					2130903086,
					2130903107,
					2130903207,
					2130903281,
					2130903349,
					2130903562,
					2130903657};
				
				// Its one id, 2130903293, also appears in ActionBar, AppBarLayout, BottomAppBar,
				// BottomNavigationView, ExtendedFloatingActionButton, FloatingActionButton,
				// NavigationView and SnackbarLayout. It is at index 0 only here and in
				// ExtendedFloatingActionButton.
				DrawerLayout = new int[] { 
					2130903293};
				
				ExtendedFloatingActionButton = new int[] { 
					2130903293,
					2130903321,
					2130903360,
					2130903550,
					2130903553};
				
				ExtendedFloatingActionButton_Behavior_Layout = new int[] { 
					2130903108,
					2130903109};
				
				FloatingActionButton = new int[] { 
					16842766,
					2130903102,
					2130903103,
					2130903119,
					2130903293,
					2130903304,
					2130903328,
					2130903329,
					2130903360,
					2130903370,
					2130903479,
					2130903518,
					2130903530,
					2130903543,
					2130903546,
					2130903550,
					2130903707};
				
				// One id, 2130903108, which is also index 0 of
				// ExtendedFloatingActionButton_Behavior_Layout; that array adds 2130903109 at
				// index 1.
				FloatingActionButton_Behavior_Layout = new int[] { 
					2130903108};
				
				FlowLayout = new int[] { 
					2130903405,
					2130903436};
				
				// Six consecutive values from 2130903339 to 2130903344, so each index equals the
				// value minus 2130903339.
				FontFamily = new int[] { 
					2130903339,
					2130903340,
					2130903341,
					2130903342,
					2130903343,
					2130903344};
				
				// Ten ids. Five smaller ones precede 2130903337, so that first larger id reads at
				// index 5.
				FontFamilyFont = new int[] { 
					16844082,
					16844083,
					16844095,
					16844143,
					16844144,
					2130903337,
					2130903345,
					2130903346,
					2130903347,
					2130903698};
				
				ForegroundLinearLayout = new int[] { 
					16843017,
					16843264,
					2130903348};
				
				Fragment = new int[] { 
					16842755,
					16842960,
					16842961};
				
				// Fragment's three ids without 16842960. 16842755 stays at index 0, but 16842961
				// moves from index 2 in Fragment to index 1 here.
				FragmentContainerView = new int[] { 
					16842755,
					16842961};
				
				GradientColor = new int[] { 
					16843165,
					16843166,
					16843169,
					16843170,
					16843171,
					16843172,
					16843265,
					16843275,
					16844048,
					16844049,
					16844050,
					16844051};
				
				GradientColorItem = new int[] { 
					16843173,
					16844052};
				
				Insets = new int[] { 
					2130903493,
					2130903495,
					2130903496};
				
				ItemsViewRendererTheme = new int[] { 
					2130903206};
				
				LinearLayoutCompat = new int[] { 
					16842927,
					16842948,
					16843046,
					16843047,
					16843048,
					2130903273,
					2130903275,
					2130903481,
					2130903549};
				
				LinearLayoutCompat_Layout = new int[] { 
					16842931,
					16842996,
					16842997,
					16843137};
				
				ListPopupWindow = new int[] { 
					16843436,
					16843437};
				
				LoadingImageView = new int[] { 
					2130903193,
					2130903380,
					2130903381};
				
				// Holds 24 ids. The last, 2130903727, is the largest value anywhere in Styleable
				// and reads at index 23.
				MapAttrs = new int[] { 
					2130903082,
					2130903150,
					2130903151,
					2130903152,
					2130903153,
					2130903154,
					2130903155,
					2130903156,
					2130903417,
					2130903418,
					2130903419,
					2130903420,
					2130903452,
					2130903455,
					2130903699,
					2130903700,
					2130903701,
					2130903702,
					2130903703,
					2130903704,
					2130903705,
					2130903706,
					2130903709,
					2130903727};
				
				MaterialAlertDialog = new int[] { 
					2130903095,
					2130903096,
					2130903097,
					2130903098};
				
				MaterialAlertDialogTheme = new int[] { 
					2130903456,
					2130903457,
					2130903458,
					2130903459,
					2130903460};
				
				MaterialAutoCompleteTextView = new int[] { 
					16843296};
				
				// Holds 21 ids. Six smaller ones come first, so 2130903102 is read at index 6.
				MaterialButton = new int[] { 
					16842964,
					16843191,
					16843192,
					16843193,
					16843194,
					16843237,
					2130903102,
					2130903103,
					2130903251,
					2130903293,
					2130903371,
					2130903373,
					2130903374,
					2130903375,
					2130903377,
					2130903378,
					2130903530,
					2130903543,
					2130903546,
					2130903582,
					2130903583};
				
				MaterialButtonToggleGroup = new int[] { 
					2130903166,
					2130903542,
					2130903556};
				
				MaterialCalendar = new int[] { 
					16843277,
					2130903264,
					2130903265,
					2130903266,
					2130903267,
					2130903524,
					2130903724,
					2130903725,
					2130903726};
				
				// 16843191 to 16843194 are indexes 0 to 3 here but 1 to 4 in MaterialButton, so
				// the two arrays cannot share index values.
				MaterialCalendarItem = new int[] { 
					16843191,
					16843192,
					16843193,
					16843194,
					2130903389,
					2130903398,
					2130903399,
					2130903406,
					2130903407,
					2130903411};
				
				MaterialCardView = new int[] { 
					16843237,
					2130903160,
					2130903168,
					2130903170,
					2130903530,
					2130903543,
					2130903546,
					2130903576,
					2130903582,
					2130903583};
				
				MaterialCheckBox = new int[] { 
					2130903148,
					2130903708};
				
				// Same two ids as MaterialCheckBox. 2130903708 is also SwitchMaterial's only id,
				// at index 0 there rather than 1.
				MaterialRadioButton = new int[] { 
					2130903148,
					2130903708};
				
				MaterialShape = new int[] { 
					2130903543,
					2130903546};
				
				MaterialTextAppearance = new int[] { 
					16844159,
					2130903435};
				
				// MaterialTextAppearance's two ids preceded by 16842804, so 16844159 and
				// 2130903435 are at indexes 1 and 2 here but 0 and 1 there.
				MaterialTextView = new int[] { 
					16842804,
					16844159,
					2130903435};
				
				MenuGroup = new int[] { 
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
				
				// Holds 23 ids. Thirteen smaller ones fill indexes 0 to 12, putting 2130903053 at
				// index 13.
				MenuItem = new int[] { 
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					2130903053,
					2130903071,
					2130903073,
					2130903081,
					2130903231,
					2130903377,
					2130903378,
					2130903490,
					2130903548,
					2130903689};
				
				MenuView = new int[] { 
					16842926,
					16843052,
					16843053,
					16843054,
					16843055,
					16843056,
					16843057,
					2130903517,
					2130903584};
				
				// Holds 21 ids. Three smaller ones at indexes 0 to 2 put 2130903293 at index 3.
				NavigationView = new int[] { 
					16842964,
					16842973,
					16843039,
					2130903293,
					2130903354,
					2130903388,
					2130903390,
					2130903392,
					2130903393,
					2130903394,
					2130903395,
					2130903398,
					2130903399,
					2130903400,
					2130903401,
					2130903402,
					2130903403,
					2130903404,
					2130903408,
					2130903411,
					2130903482};
				
				PopupWindow = new int[] { 
					16843126,
					16843465,
					2130903491};
				
				PopupWindowBackgroundState = new int[] { 
					2130903573};
				
				RangeSlider = new int[] { 
					2130903710};
				
				RecycleListView = new int[] { 
					2130903492,
					2130903498};
				
				// Holds 12 ids. 16842948 at index 0 is the same id that ViewPager2 holds alone and
				// that LinearLayoutCompat holds at index 1.
				RecyclerView = new int[] { 
					16842948,
					16842987,
					16842993,
					2130903330,
					2130903331,
					2130903332,
					2130903333,
					2130903334,
					2130903422,
					2130903529,
					2130903561,
					2130903567};
				
				ScrimInsetsFrameLayout = new int[] { 
					2130903385};
				
				ScrollingViewBehavior_Layout = new int[] { 
					2130903115};
				
				ScrollViewRendererTheme = new int[] { 
					2130903535};
				
				SearchView = new int[] { 
					16842970,
					16843039,
					16843296,
					16843364,
					2130903194,
					2130903230,
					2130903268,
					2130903351,
					2130903379,
					2130903421,
					2130903521,
					2130903522,
					2130903536,
					2130903537,
					2130903585,
					2130903593,
					2130903713};
				
				ShapeableImageView = new int[] { 
					2130903543,
					2130903546,
					2130903582,
					2130903583};
				
				ShapeAppearance = new int[] { 
					2130903246,
					2130903247,
					2130903248,
					2130903249,
					2130903250,
					2130903252,
					2130903253,
					2130903254,
					2130903255,
					2130903256};
				
				SignInButton = new int[] { 
					2130903145,
					2130903225,
					2130903531};
				
				Slider = new int[] { 
					16842766,
					16842788,
					16843078,
					16843486,
					16843487,
					2130903352,
					2130903353,
					2130903413,
					2130903414,
					2130903658,
					2130903659,
					2130903660,
					2130903664,
					2130903665,
					2130903666,
					2130903691,
					2130903692,
					2130903693,
					2130903694};
				
				Snackbar = new int[] { 
					2130903558,
					2130903559,
					2130903560};
				
				SnackbarLayout = new int[] { 
					16843039,
					2130903072,
					2130903083,
					2130903099,
					2130903102,
					2130903103,
					2130903293,
					2130903476};
				
				Spinner = new int[] { 
					16842930,
					16843126,
					16843131,
					16843362,
					2130903512};
				
				StateListDrawable = new int[] { 
					16843036,
					16843156,
					16843157,
					16843158,
					16843532,
					16843533};
				
				StateListDrawableItem = new int[] { 
					16843161};
				
				SwipeRefreshLayout = new int[] { 
					2130903594};
				
				SwitchCompat = new int[] { 
					16843044,
					16843045,
					16843074,
					2130903551,
					2130903565,
					2130903595,
					2130903596,
					2130903598,
					2130903661,
					2130903662,
					2130903663,
					2130903690,
					2130903695,
					2130903696};
				
				SwitchMaterial = new int[] { 
					2130903708};
				
				TabItem = new int[] { 
					16842754,
					16842994,
					16843087};
				
				// Holds 25 ids running from 2130903599 to 2130903624 with 2130903621 absent. From
				// 2130903622 onward an entry's index is one less than its offset from 2130903599,
				// so 2130903622 is index 22, not 23.
				TabLayout = new int[] { 
					2130903599,
					2130903600,
					2130903601,
					2130903602,
					2130903603,
					2130903604,
					2130903605,
					2130903606,
					2130903607,
					2130903608,
					2130903609,
					2130903610,
					2130903611,
					2130903612,
					2130903613,
					2130903614,
					2130903615,
					2130903616,
					2130903617,
					2130903618,
					2130903619,
					2130903620,
					2130903622,
					2130903623,
					2130903624};
				
				TextAppearance = new int[] { 
					16842901,
					16842902,
					16842903,
					16842904,
					16842906,
					16842907,
					16843105,
					16843106,
					16843107,
					16843108,
					16843692,
					16844165,
					2130903338,
					2130903346,
					2130903625,
					2130903653};
				
				TextInputEditText = new int[] { 
					2130903651};
				
				// Holds 62 ids, second only to AppCompatTheme. Three smaller ones come first, so
				// 2130903125 is index 3 and the last, 2130903592, index 61.
				TextInputLayout = new int[] { 
					16842766,
					16842906,
					16843088,
					2130903125,
					2130903126,
					2130903127,
					2130903128,
					2130903129,
					2130903130,
					2130903131,
					2130903132,
					2130903133,
					2130903134,
					2130903135,
					2130903257,
					2130903258,
					2130903259,
					2130903260,
					2130903261,
					2130903262,
					2130903296,
					2130903297,
					2130903298,
					2130903299,
					2130903300,
					2130903301,
					2130903305,
					2130903306,
					2130903307,
					2130903308,
					2130903309,
					2130903310,
					2130903311,
					2130903356,
					2130903357,
					2130903358,
					2130903359,
					2130903363,
					2130903364,
					2130903365,
					2130903366,
					2130903502,
					2130903503,
					2130903504,
					2130903505,
					2130903506,
					2130903507,
					2130903508,
					2130903509,
					2130903514,
					2130903515,
					2130903516,
					2130903543,
					2130903546,
					2130903568,
					2130903569,
					2130903570,
					2130903571,
					2130903572,
					2130903590,
					2130903591,
					2130903592};
				
				ThemeEnforcement = new int[] { 
					16842804,
					2130903302,
					2130903303};
				
				// Holds 30 ids. Two smaller ones lead, so 2130903142 is index 2 and 2130903681
				// index 29.
				Toolbar = new int[] { 
					16842927,
					16843072,
					2130903142,
					2130903202,
					2130903203,
					2130903232,
					2130903233,
					2130903234,
					2130903235,
					2130903236,
					2130903237,
					2130903453,
					2130903454,
					2130903477,
					2130903482,
					2130903485,
					2130903486,
					2130903512,
					2130903586,
					2130903587,
					2130903588,
					2130903672,
					2130903674,
					2130903675,
					2130903676,
					2130903677,
					2130903678,
					2130903679,
					2130903680,
					2130903681};
				
				Tooltip = new int[] { 
					16842804,
					16842965,
					16842998,
					16843071,
					16843072,
					16843087,
					2130903102};
				
				View = new int[] { 
					16842752,
					16842970,
					2130903494,
					2130903497,
					2130903655};
				
				ViewBackgroundHelper = new int[] { 
					16842964,
					2130903102,
					2130903103};
				
				ViewPager2 = new int[] { 
					16842948};
				
				ViewStubCompat = new int[] { 
					16842960,
					16842994,
					16842995};
				
				// Called after every array above is assigned. ResourceIdManager.UpdateIdValues is
				// the Xamarin.Android hook for bringing resource ids up to date at run time, and
				// calling it last means any update it makes acts on arrays that already exist.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			/// <summary>
			/// Private and empty, so Styleable cannot be instantiated and is used only through its
			/// static arrays.
			/// </summary>
			private Styleable ()
			{
			}
		}
		
		/// <summary>
		/// Its members are const, so their values are copied into calling code at compile time.
		/// UpdateIdValues cannot change them, and reading one does not run the static constructor
		/// below.
		/// </summary>
		public class Xml
		{
			// aapt resource value: 0x7f100000
			public const int image_share_filepaths = 2131755008;
			
			// aapt resource value: 0x7f100001
			public const int standalone_badge = 2131755009;
			
			// aapt resource value: 0x7f100002
			public const int standalone_badge_gravity_bottom_end = 2131755010;
			
			// aapt resource value: 0x7f100003
			public const int standalone_badge_gravity_bottom_start = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int standalone_badge_gravity_top_start = 2131755012;
			
			// aapt resource value: 0x7f100005
			public const int standalone_badge_offset = 2131755013;
			
			// aapt resource value: 0x7f100006
			public const int xamarin_essentials_fileprovider_file_paths = 2131755014;
			
			/// <summary>
			/// Runs at most once, and only when a non-const static member is first touched, since
			/// const reads never trigger type initialization. It then calls the same UpdateIdValues
			/// that Styleable does.
			/// </summary>
			static Xml ()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues ();
			}
			
			private Xml ()
			{
			}
		}
	}
}
