/*
 * Holds the fixed strings, sizes and colours shared by the plug-in's reports, result filters,
 * Eurocode 5 check labels and coloured legends. Every member is either a compile-time constant or
 * a static read-only value created once, when the class is first used. The legends come in pairs:
 * a label list and a colour list of equal length, matched by index.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BeaverGrasshopper.Components.Utilities
{
	internal static class BeaverConstants
	{
		public const string SETTINGS = "Settings";
		public const string SERVICE_CLASS = "ServiceClass";

		public const string ULS = "ULS";
		public const string SLS = "SLS";
		public const string FIRE = "FIRE";

		/// <summary>
		/// Lookups use the default case-sensitive ordinal comparer, so "qa" or "P " is not found.
		/// The readonly modifier fixes only the reference, so code in this assembly can still add
		/// or remove entries.
		/// </summary>
		public static readonly HashSet<string> ValidLoadCaseTypes = new() { "P", "QA", "QB", "QC", "QD", "QE", "QF", "QG", "QH", "S", "W" };
		public const string ALL = "All";
		/// <summary>
		/// These filter labels join a limit state name and ALL with " | ", the same separator
		/// REPORT_HEADER places between columns.
		/// </summary>
		public const string ALLULS = "ULS | All";
		public const string ALLSLS = "SLS | All";
		public const string ALLFIRE = "FIRE | All";

		public const string CHECK_LIST_UTYPE = "UType";
		public const string CRITICAL_CHECK = "Critical Check";
		public const string UTILIZATION = "Utilization";
		public const string SLS_INST = "Inst.";
		public const string SLS_FIN = "Fin.";
		public const string SLS_NET_FIN = "NetFin.";

		public const string SLS_CHARACTERISTIC_PREFIX = "SLS_Ch";
		public const string SLS_CQP_PREFIX = "SLS_CQ";
		public const string SLS_QP_PREFIX = "SLS_Qp";
		public const string FIRE_EXPOSURE_TIME = "FireExposureTime";

		public const int MAX_BEAMS_FREE_LICENSE = 50;

		public const string TITLE_REPORT = "Beaver Report";
		public const string COLUMN_RATIO = "Ratio";
		public const string COLUMN_BEAM_ID = "Elem.Id";
		public const string COLUMN_ELEMENT_NUMBER = "Elem.No";
		public const string COLUMN_FAILURE_CRITERIA = "Critical design check";
		public const string COLUMN_CRITICAL_COMBINATION = "Critical combination";
		public const string COLUMN_DESCRIPTION = "Design check description";
		/// <summary>
		/// This is a single space, not an empty string.
		/// </summary>
		public const string SLS_DESCRIPTION = " ";

		/// <summary>
		/// Composed at compile time from the column labels above, giving "Ratio | Elem.Id | Elem.No
		/// | Critical design check | Critical combination | Design check description". Renaming any
		/// column label changes this header as well.
		/// </summary>
		public const string REPORT_HEADER = $"{COLUMN_RATIO} | {COLUMN_BEAM_ID} | {COLUMN_ELEMENT_NUMBER} | " +
			$"{COLUMN_FAILURE_CRITERIA} | {COLUMN_CRITICAL_COMBINATION} | {COLUMN_DESCRIPTION}";

		public const string SHOW_REPORT = "Show Report";
		public const string FONT_REPORT = "Segoe UI";

		public const int FONT_SIZE_LATEX = 2;
		public const string REPORT_HEADER_EQUATION = "Design Check | EN 1995 | EUROCODE 5";
		public const string TENSION = "Tension (EC5 6.1.2)";
		public const string COMPRESSION = "Compression (EC5 6.1.4)";
		public const string BIAXIAL_BENDING = "Bending (EC5 6.1.6)";
		public const string SHEAR = "Shear (EC5 6.1.7)";
		public const string TORSION = "Torsion (EC5 6.1.8)";
		public const string TENSION_BENDING = "Bending & Tension (EC5 6.2.3)";
		public const string COMPRESSION_BENDING = "Bending & Compression (EC5 6.2.4)";
		public const string COMPRESSION_BENDING_COLUMN = "Bending & Compression B.YZ (EC5 6.3.2)";
		public const string COMPRESSION_BENDING_BEAM = "Bending & Compression B.LT (EC5 6.3.3)";
		public const string TORSION_SHEAR = "Shear or Torsion (STEP 1-8)";
		public const string COMPONENTS_DEFLECTION = "(EC5, figure 7.1 - Components of deflection)";
		public const string NO_ROW_SELECTED = "No row selected.";
		public const string NEGLIGIBLE_INTERNAL_FORCES = "Negligible Internal Forces";
		public const string NON_DESIGNABLE = "Non-designable";

		public const string FONT_NAME = "Arial";

		public const float PAD_BASE = 6f;
		public const float CELL_W_BASE = 36f;
		public const float BAR_H_BASE = 8f;
		public const float TEXT_GAP_BASE = 6f;

		public const float MARGIN_BASE = 12f;
		public const float EDGE_MARGIN_BASE = 8f;
		public const float LABEL_H_BASE = 12f;
		public const float LABEL_PAD_BASE = 2f;
		public const float OUT_TICK_LEN_BASE = 6f;

		public const float EXTRA_DOWN_MIN_PX = 18f;

		public const float AVG_CHAR_COEF = 0.55f;
		public const float LINE_SPACING_COEF = 0.95f;

		public const float FONT2_RATIO = 0.92f;
		public const float RIGHT_TEXT_NUDGE = 12f;
		public const float RIGHT_TEXT_RIGHTPAD = 3f;

		public const int FONT_MIN_PX = 8;
		public const double FONT_BASE_PX = 11.0;

		/// <summary>
		/// Thirteen labels in 10% steps from 0% to 110%, followed by one overflow band. Each label
		/// takes the colour at the same index in UTILIZATION_COLORS, so both lists must keep the
		/// same length and order.
		/// </summary>
		public static readonly List<string> UTILIZATION_LEGEND = new()
		{
			"0%","10%","20%","30%","40%","50%","60%","70%","80%","90%","100%","110%",">110%"
		};

		/// <summary>
		/// With three arguments, FromArgb gives fully opaque colours, listed in the order of
		/// UTILIZATION_LEGEND.
		/// </summary>
		public static readonly List<Color> UTILIZATION_COLORS = new()
		{
			Color.FromArgb(49,54,149),
			Color.FromArgb(69,117,180),
			Color.FromArgb(116,173,209),
			Color.FromArgb(171,217,233),
			Color.FromArgb(224,243,248),
			Color.FromArgb(255,255,191),
			Color.FromArgb(254,224,144),
			Color.FromArgb(253,174,97),
			Color.FromArgb(244,109,67),
			Color.FromArgb(215,48,39),
			Color.FromArgb(165,0,38),
			Color.FromArgb(165,0,38),
			Color.FromArgb(0,0,0)
		};

		/// <summary>
		/// Nine entries grouped by state (three ULS, three FIRE, two SLS), then a final entry equal
		/// to NEGLIGIBLE_FULL. Colours pair by index with CRITICAL_COLORS.
		/// </summary>
		public static readonly List<string> CRITICAL_LEGEND = new()
		{
			"ULS governed by Axial Forces",
			"ULS governed by Bending",
			"ULS governed by Shear or Torsion",
			"FIRE governed by Axial Forces",
			"FIRE governed by Bending",
			"FIRE governed by Shear or Torsion",
			"SLS governed by Short-term",
			"SLS governed by Long-term",
			"Negligible Internal Forces"
		};

		public static readonly List<Color> CRITICAL_COLORS = new()
		{
			Color.FromArgb(255,148,253),
			Color.FromArgb(116,190,255),
			Color.FromArgb(144,248,255),
			Color.FromArgb(255,112,112),
			Color.FromArgb(255,191,112),
			Color.FromArgb(251,255,133),
			Color.FromArgb(173,255,110),
			Color.FromArgb(111,233,156),
			Color.FromArgb(245,245,245)
		};

		/// <summary>
		/// With four arguments, FromArgb takes alpha first, so 180 of 255 leaves these borders
		/// partly see-through. The Strong separators below use 255 and are opaque.
		/// </summary>
		public static readonly Color BorderColorThin = Color.FromArgb(180, 80, 80, 80);
		public static readonly Color BorderColorBar = Color.FromArgb(180, 80, 80, 80);

		public static readonly Color SepInsideDark = Color.FromArgb(170, 30, 30, 30);
		public static readonly Color SepOutsideDark = Color.FromArgb(200, 30, 30, 30);
		public static readonly Color SepInsideStrong = Color.FromArgb(255, 30, 30, 30);
		public static readonly Color SepOutsideStrong = Color.FromArgb(255, 30, 30, 30);

		public static readonly Color TextColor = Color.FromArgb(200, 0, 0, 0);

		/// <summary>
		/// Every CRITICAL_LEGEND entry except the last contains this text with its surrounding
		/// spaces. NEGLIGIBLE_FULL equals that last entry, and NEGLIGIBLE_SHORT is its first word.
		/// </summary>
		public const string GOVERNED_NEEDLE = " governed by ";
		public const string NEGLIGIBLE_FULL = "Negligible Internal Forces";
		public const string NEGLIGIBLE_SHORT = "Negligible";

		public const float SHORTEN_FACTOR_VERTICAL = 0.9f;
		public const float ALIGN_RIGHT_MARGIN_FACTOR = 0.4f;

		/// <summary>
		/// An alpha of zero makes this colour invisible whatever its RGB values are.
		/// </summary>
		public static readonly Color Transparent = Color.FromArgb(0, 0, 0, 0);

		/// <summary>
		/// The arrays are readonly only as references, so code in this assembly can still overwrite
		/// their elements.
		/// </summary>
		public static readonly string[] POSITION_OPTIONS = new[] { "Top", "Bottom", "Left", "Right" };
		public static readonly string[] ALIGNMENT_OPTIONS = new[] { "Left/Top", "Center", "Right/Bottom" };

		public const string WARN_MISSING_INPUTS = "Legend Colours and Legend Tags are required.";
		public const string WARN_SIZE_MISMATCH = "Legend C and Legend T must have the same number of items.";

		public const double DEFAULT_SCALE = 1.0;
		/// <summary>
		/// This matches ALIGNMENT_OPTIONS[1] exactly, so the two values must be changed together.
		/// </summary>
		public const string DEFAULT_ALIGNMENT_TXT = "Center";

		public const string NAME_VIEWPORT = "Viewport";
		public const string NAME_POSITION = "Position";
		public const string NAME_ALIGNMENT = "Alignment";
		public const string NAME_SCALE = "Scale";
		public const string NAME_PERSPECTIVE = "Perspective";

		public const float UI_COLUMN_X_OFFSET = 230f;
		public const float UI_Y_START = -20f;
		public const float UI_ROW_STEP = 34f;

		/// <summary>
		/// SCALE_DEF, at 0.85, lies inside the range from 0.5 to 1.0, and DEFAULT_SCALE equals
		/// SCALE_MAX.
		/// </summary>
		public const double SCALE_MIN = 0.5;
		public const double SCALE_MAX = 1.0;
		public const double SCALE_DEF = 0.85;
		public const int SCALE_DEC = 2;

		public const string VIEW_ALL_ASTERISK = "*";
		public const string VIEW_ALL_LABEL = "All viewports";
	}
}
