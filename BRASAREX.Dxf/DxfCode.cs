/*
 * Maps a numeric DXF group code to a description object that supplies readable text and an IsFixed
 * flag. CodeDescription scans a static array of description instances in order and returns the
 * first one whose IsApplicable accepts the code. If none accepts it, a shared DxfUnknownCode is
 * returned. Most entries derive from DxfCodeRange, which stores inclusive bounds, text and flag
 * from its constructor; DxfCode90_99, DxfCode999 and DxfUnknownCode implement the members
 * directly. All instances are built once in static initializers and keep no changeable state, so
 * one lookup cannot affect another.
 */
using System.Linq;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Base for a description of one numeric group code or code range; each subclass answers for
    /// the codes it covers.
    /// </summary>
    public abstract class DxfCodeDescription
    {
        /// <summary>
        /// Each subclass answers true only for the codes it covers; every entry in _codes starts at
        /// zero or above, so a negative code such as -1 matches nothing and falls through to the
        /// unknown description.
        /// </summary>
        public abstract bool IsApplicable(int code);

        /// <summary>
        /// Returns the first entry in _codes whose IsApplicable accepts the code, so order in that
        /// array decides overlaps; codes nobody claims fall back to _anyCode and never yield null.
        /// </summary>
        public static DxfCodeDescription CodeDescription(int code)
        {
            // A linear scan that stops at the first match, e.g. code 25 passes every earlier entry
            // until DxfCode21_28 accepts it, while code 19 lies in the gap between 11–18 and 20
            // and yields _anyCode.
            return _codes.FirstOrDefault(d => d.IsApplicable(code)) ?? _anyCode;
        }

        /// <summary>
        /// Returning Description lets a description be shown directly wherever a string is
        /// formatted from it, such as a list or a debugger view.
        /// </summary>
        public override string ToString()
        {
            return Description;
        }

        /// <summary>
        /// Each subclass returns a fixed text; for range classes it is the string passed to the
        /// DxfCodeRange constructor.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Every subclass returns a constant; among the shown classes it is true only for codes 0,
        /// 2, 5–9, 62, 66, 67, 100, 102, 105, 210, 220 and 230, and false for the rest, including
        /// unknown codes.
        /// </summary>
        public abstract bool IsFixed { get; }

        /// <summary>
        /// Lookup order matters: FirstOrDefault stops at the first match, so an earlier range would
        /// shadow a later one covering the same code.
        /// </summary>
        private static DxfCodeDescription[] _codes = new DxfCodeDescription[]
        {
            new DxfCode0(), new DxfCode1(), new DxfCode2(), new DxfCode3_4(),
            new DxfCode5(), new DxfCode6(), new DxfCode7(), new DxfCode8(),
            new DxfCode9(), new DxfCode10(), new DxfCode11_18(), new DxfCode20(),
            new DxfCode30(), new DxfCode21_28(), new DxfCode31_37(), new DxfCode38(),
            new DxfCode39(), new DxfCode40_48(), new DxfCode49(), new DxfCode50_58(),
            new DxfCode60(), new DxfCode62(), new DxfCode66(), new DxfCode67(),
            new DxfCode70_78(), new DxfCode90_99(), new DxfCode100(), new DxfCode102(),
            new DxfCode105(), new DxfCode110(), new DxfCode111(), new DxfCode112(),
            new DxfCode120_122(), new DxfCode130_132(), new DxfCode140_149(), new DxfCode170_179(),
            new DxfCode210(), new DxfCode220(), new DxfCode230(), new DxfCode270_279(),
            new DxfCode280_289(), new DxfCode290_299(), new DxfCode300_309(), new DxfCode310_319(),
            new DxfCode320_329(), new DxfCode330_339(), new DxfCode340_349(), new DxfCode350_359(),
            new DxfCode360_369(), new DxfCode370_379(), new DxfCode380_389(), new DxfCode390_399(),
            new DxfCode400_409(), new DxfCode410_419(), new DxfCode420_427(), new DxfCode430_437(),
            new DxfCode440_447(), new DxfCode450_459(), new DxfCode460_469(), new DxfCode470_479(),
            new DxfCode480_481(), new DxfCode999(), new DxfCode1000(), new DxfCode1001(),
            new DxfCode1002(), new DxfCode1003(), new DxfCode1004(), new DxfCode1005(),
            new DxfCode1010(), new DxfCode1020(), new DxfCode1030(), new DxfCode1011(),
            new DxfCode1021(), new DxfCode1031(), new DxfCode1012(), new DxfCode1022(),
            new DxfCode1032(), new DxfCode1013(), new DxfCode1023(), new DxfCode1033(),
            new DxfCode1040(), new DxfCode1041(), new DxfCode1042(), new DxfCode1070(),
            new DxfCode1071()
        };

        /// <summary>
        /// Shared fallback returned by CodeDescription for any code not matched by an entry in
        /// _codes.
        /// </summary>
        private static DxfUnknownCode _anyCode = new DxfUnknownCode();
    }

    /// <summary>
    /// Implements the 90–99 range with its own overrides rather than through DxfCodeRange, but
    /// behaves the same as a range built with those bounds.
    /// </summary>
    public class DxfCode90_99 : DxfCodeDescription
    {
        public override bool IsApplicable(int code)
        {
            // Both ends are inclusive: 90 and 99 match, while 89 falls to the unknown description
            // and 100 goes to DxfCode100.
            return 90 <= code && code <= 99;
        }

        public override string Description
        {
            get { return "32-bit integer values"; }
        }

        public override bool IsFixed
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Covers the single code 999 through direct overrides instead of DxfCodeRange.
    /// </summary>
    public class DxfCode999 : DxfCodeDescription
    {
        public override bool IsApplicable(int code)
        {
            // A one-value range, so only code 999 matches.
            return 999 <= code && code <= 999;
        }

        public override string Description
        {
            // The whole text is returned unchanged, and ToString returns it too, so callers
            // showing it get one long line.
            get { return "DXF: The 999 group code indicates that the line following it is a comment string. SAVEAS does not include such groups in a DXF output file, but OPEN honors them and ignores the comments. You can use the 999 group to include comments in a DXF file that you've edited"; }
        }

        public override bool IsFixed
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Catch-all description that is not placed in _codes; it is reached only through the shared
    /// _anyCode fallback.
    /// </summary>
    public class DxfUnknownCode : DxfCodeDescription
    {
        public override bool IsApplicable(int code)
        {
            // Accepts every code, so if it were placed in _codes it would shadow every entry
            // listed after it.
            return true;
        }

        public override string Description
        {
            // This text is what CodeDescription callers see for any code in a gap, such as 19, 59,
            // 61, 79–89 or anything above 1071.
            get { return "DXF: Unknown group code"; }
        }

        public override bool IsFixed
        {
            get { return false; }
        }
    }

    /// <summary>
    /// A description of the group codes from First to Last.
    /// </summary>
    public abstract class DxfCodeRange : DxfCodeDescription
    {
        /// <summary>
        /// The bounds are stored as given with no check; if first exceeds last, IsApplicable is
        /// false for every code and the entry never matches.
        /// </summary>
        protected DxfCodeRange(int first, int last, string description, bool isFixed)
        {
            _first = first;
            _last = last;
            _description = description;
            _isFixed = isFixed;
        }

        /// <summary>
        /// Inclusive on both ends, e.g. DxfCode3_4 accepts 3 and 4 and rejects 2 and 5; a
        /// single-code entry passes the same value as first and last.
        /// </summary>
        public override bool IsApplicable(int code) => _first <= code && code <= _last;

        /// <summary>
        /// Returns the constructor's text, so each derived class fixes its text once in its base
        /// call.
        /// </summary>
        public override string Description => _description;

        /// <summary>
        /// Like Description, this is set once by the derived constructor and never changes.
        /// </summary>
        public override bool IsFixed => _isFixed;

        /// <summary>
        /// The four readonly fields are assigned only in the constructor, so an instance describes
        /// the same range for its whole life.
        /// </summary>
        private readonly int _first;
        private readonly int _last;
        private readonly string _description;
        private readonly bool _isFixed;
    }
    /// <summary>
    /// Each class below only passes constants to DxfCodeRange: first code, last code, text and the
    /// IsFixed flag.
    /// </summary>
    public class DxfCode0 : DxfCodeRange { public DxfCode0() : base(0, 0, "Text string indicating the entity type", true) { } }
    public class DxfCode1 : DxfCodeRange { public DxfCode1() : base(1, 1, "Primary text value for an entity", false) { } }
    public class DxfCode2 : DxfCodeRange { public DxfCode2() : base(2, 2, "Name (attribute tag, block name, and so on)", true) { } }
    public class DxfCode3_4 : DxfCodeRange { public DxfCode3_4() : base(3, 4, "Other text or name values", false) { } }
    public class DxfCode5 : DxfCodeRange { public DxfCode5() : base(5, 5, "Entity handle; text string of up to 16 hexadecimal digits", true) { } }
    public class DxfCode6 : DxfCodeRange { public DxfCode6() : base(6, 6, "Linetype name", true) { } }
    public class DxfCode7 : DxfCodeRange { public DxfCode7() : base(7, 7, "Text style name", true) { } }
    public class DxfCode8 : DxfCodeRange { public DxfCode8() : base(8, 8, "Layer name", true) { } }
    public class DxfCode9 : DxfCodeRange { public DxfCode9() : base(9, 9, "Header variable name", true) { } }
    /// <summary>
    /// Code 10 gets its own entry, while 11–18 share one, so lookups for 10 and for 15 return
    /// different descriptions.
    /// </summary>
    public class DxfCode10 : DxfCodeRange { public DxfCode10() : base(10, 10, "Primary point; X value of a start point, center and so on", false) { } }
    public class DxfCode11_18 : DxfCodeRange { public DxfCode11_18() : base(11, 18, "Other points; X value", false) { } }
    public class DxfCode20 : DxfCodeRange { public DxfCode20() : base(20, 20, "Primary point; Y value", false) { } }
    /// <summary>
    /// _codes lists 20 and 30 before 21–28 and 31–37; since none of these ranges overlap, that
    /// order does not change any lookup result.
    /// </summary>
    public class DxfCode30 : DxfCodeRange { public DxfCode30() : base(30, 30, "Primary point; Z value", false) { } }
    /// <summary>
    /// Code 29 is not covered here or by 30, so it falls back to the unknown description.
    /// </summary>
    public class DxfCode21_28 : DxfCodeRange { public DxfCode21_28() : base(21, 28, "Other points; Y value", false) { } }
    public class DxfCode31_37 : DxfCodeRange { public DxfCode31_37() : base(31, 37, "Other points; Z value", false) { } }
    public class DxfCode38 : DxfCodeRange { public DxfCode38() : base(38, 38, "Entity elevation if nonzero", false) { } }
    public class DxfCode39 : DxfCodeRange { public DxfCode39() : base(39, 39, "Entity thickness if nonzero", false) { } }
    /// <summary>
    /// Codes 40–48 and 49 are separate entries, so 49 gets the text for a repeated value rather
    /// than the general floating-point text.
    /// </summary>
    public class DxfCode40_48 : DxfCodeRange { public DxfCode40_48() : base(40, 48, "Double-precision floating-point values (text height, scale factors and so on)", false) { } }
    public class DxfCode49 : DxfCodeRange { public DxfCode49() : base(49, 49, "Repeated double-precision floating-point value", false) { } }
    public class DxfCode50_58 : DxfCodeRange { public DxfCode50_58() : base(50, 58, "Angles in degrees", false) { } }
    /// <summary>
    /// Codes 61 and 63–65 sit between this entry and its neighbours and have no description of
    /// their own.
    /// </summary>
    public class DxfCode60 : DxfCodeRange { public DxfCode60() : base(60, 60, "Entity visibility; 0 visible, 1 invisible", false) { } }
    public class DxfCode62 : DxfCodeRange { public DxfCode62() : base(62, 62, "Color number", true) { } }
    public class DxfCode66 : DxfCodeRange { public DxfCode66() : base(66, 66, "Entities follow flag", true) { } }
    public class DxfCode67 : DxfCodeRange { public DxfCode67() : base(67, 67, "Space: model or paper", true) { } }
    /// <summary>
    /// The gap 79–89 after this range has no entry, so for example code 80 yields the unknown
    /// description.
    /// </summary>
    public class DxfCode70_78 : DxfCodeRange { public DxfCode70_78() : base(70, 78, "Integer values, such as repeat counts and flag bits", false) { } }
    public class DxfCode100 : DxfCodeRange { public DxfCode100() : base(100, 100, "Subclass data marker", true) { } }
    public class DxfCode102 : DxfCodeRange { public DxfCode102() : base(102, 102, "Control string, followed by an arbitrary name or a closing brace", true) { } }
    public class DxfCode105 : DxfCodeRange { public DxfCode105() : base(105, 105, "Object handle for a DIMVAR symbol table entry", true) { } }
    /// <summary>
    /// Codes 110, 111 and 112 are single-code entries, while the matching Y and Z values use the
    /// ranges 120–122 and 130–132.
    /// </summary>
    public class DxfCode110 : DxfCodeRange { public DxfCode110() : base(110, 110, "UCS origin X value", false) { } }
    public class DxfCode111 : DxfCodeRange { public DxfCode111() : base(111, 111, "UCS X-axis X value", false) { } }
    public class DxfCode112 : DxfCodeRange { public DxfCode112() : base(112, 112, "UCS Y-axis X value", false) { } }
    public class DxfCode120_122 : DxfCodeRange { public DxfCode120_122() : base(120, 122, "UCS origin, X-axis and Y-axis Y values", false) { } }
    public class DxfCode130_132 : DxfCodeRange { public DxfCode130_132() : base(130, 132, "UCS origin, X-axis and Y-axis Z values", false) { } }
    /// <summary>
    /// Codes 150–169 and 180–209 are not covered by any entry and resolve to the unknown
    /// description.
    /// </summary>
    public class DxfCode140_149 : DxfCodeRange { public DxfCode140_149() : base(140, 149, "Double-precision floating-point values (points, elevation, DIMSTYLE settings)", false) { } }
    public class DxfCode170_179 : DxfCodeRange { public DxfCode170_179() : base(170, 179, "16-bit integer values, such as flag bits of DIMSTYLE settings", false) { } }
    public class DxfCode210 : DxfCodeRange { public DxfCode210() : base(210, 210, "Extrusion direction X value", true) { } }
    public class DxfCode220 : DxfCodeRange { public DxfCode220() : base(220, 220, "Extrusion direction Y value", true) { } }
    public class DxfCode230 : DxfCodeRange { public DxfCode230() : base(230, 230, "Extrusion direction Z value", true) { } }
    /// <summary>
    /// The ranges 270–279 and 280–289 share the same text but remain separate classes, so a lookup
    /// returns a different instance for each range.
    /// </summary>
    public class DxfCode270_279 : DxfCodeRange { public DxfCode270_279() : base(270, 279, "16-bit integer values", false) { } }
    public class DxfCode280_289 : DxfCodeRange { public DxfCode280_289() : base(280, 289, "16-bit integer values", false) { } }
    /// <summary>
    /// From 290 to 481 the ranges are consecutive blocks of up to ten codes; 428–429, 438–439 and
    /// 448–449 are not covered.
    /// </summary>
    public class DxfCode290_299 : DxfCodeRange { public DxfCode290_299() : base(290, 299, "Boolean flag values", false) { } }
    public class DxfCode300_309 : DxfCodeRange { public DxfCode300_309() : base(300, 309, "Arbitrary text strings", false) { } }
    public class DxfCode310_319 : DxfCodeRange { public DxfCode310_319() : base(310, 319, "Arbitrary binary chunks", false) { } }
    public class DxfCode320_329 : DxfCodeRange { public DxfCode320_329() : base(320, 329, "Arbitrary object handles", false) { } }
    public class DxfCode330_339 : DxfCodeRange { public DxfCode330_339() : base(330, 339, "Soft-pointer handles", false) { } }
    public class DxfCode340_349 : DxfCodeRange { public DxfCode340_349() : base(340, 349, "Hard-pointer handles", false) { } }
    public class DxfCode350_359 : DxfCodeRange { public DxfCode350_359() : base(350, 359, "Soft-owner handles", false) { } }
    public class DxfCode360_369 : DxfCodeRange { public DxfCode360_369() : base(360, 369, "Hard-owner handles", false) { } }
    public class DxfCode370_379 : DxfCodeRange { public DxfCode370_379() : base(370, 379, "Lineweight enum values", false) { } }
    public class DxfCode380_389 : DxfCodeRange { public DxfCode380_389() : base(380, 389, "PlotStyleName type enum", false) { } }
    public class DxfCode390_399 : DxfCodeRange { public DxfCode390_399() : base(390, 399, "String representing the handle value of the PlotStyleName object", false) { } }
    public class DxfCode400_409 : DxfCodeRange { public DxfCode400_409() : base(400, 409, "16-bit integers", false) { } }
    public class DxfCode410_419 : DxfCodeRange { public DxfCode410_419() : base(410, 419, "String", false) { } }
    /// <summary>
    /// Codes 420–427 and 440–447 both describe 32-bit integers but carry different texts for colour
    /// and transparency.
    /// </summary>
    public class DxfCode420_427 : DxfCodeRange { public DxfCode420_427() : base(420, 427, "32-bit integer value, a 24-bit color value", false) { } }
    public class DxfCode430_437 : DxfCodeRange { public DxfCode430_437() : base(430, 437, "String, a color name", false) { } }
    public class DxfCode440_447 : DxfCodeRange { public DxfCode440_447() : base(440, 447, "32-bit integer value, a transparency value", false) { } }
    public class DxfCode450_459 : DxfCodeRange { public DxfCode450_459() : base(450, 459, "Long", false) { } }
    public class DxfCode460_469 : DxfCodeRange { public DxfCode460_469() : base(460, 469, "Double-precision floating-point value", false) { } }
    public class DxfCode470_479 : DxfCodeRange { public DxfCode470_479() : base(470, 479, "String", false) { } }
    /// <summary>
    /// This two-code range, 480–481, ends the consecutive block; the next entry, DxfCode999, covers
    /// only 999, so codes 482–998 have no description.
    /// </summary>
    public class DxfCode480_481 : DxfCodeRange { public DxfCode480_481() : base(480, 481, "Hard-pointer handle", false) { } }
    /// <summary>
    /// Codes from 1000 upward are single-code entries; 1006–1009 and the other unlisted codes in
    /// this range resolve to the unknown description.
    /// </summary>
    public class DxfCode1000 : DxfCodeRange { public DxfCode1000() : base(1000, 1000, "ASCII string in extended data", false) { } }
    public class DxfCode1001 : DxfCodeRange { public DxfCode1001() : base(1001, 1001, "Registered application name in extended data", false) { } }
    public class DxfCode1002 : DxfCodeRange { public DxfCode1002() : base(1002, 1002, "Extended data control string", false) { } }
    public class DxfCode1003 : DxfCodeRange { public DxfCode1003() : base(1003, 1003, "Extended data layer name", false) { } }
    public class DxfCode1004 : DxfCodeRange { public DxfCode1004() : base(1004, 1004, "Chunk of bytes in extended data", false) { } }
    public class DxfCode1005 : DxfCodeRange { public DxfCode1005() : base(1005, 1005, "Entity handle in extended data", false) { } }
    /// <summary>
    /// X, Y and Z entries differ by 10, e.g. 1010, 1020 and 1030 form one point; _codes lists each
    /// such triple together.
    /// </summary>
    public class DxfCode1010 : DxfCodeRange { public DxfCode1010() : base(1010, 1010, "Point in extended data; X value", false) { } }
    public class DxfCode1020 : DxfCodeRange { public DxfCode1020() : base(1020, 1020, "Point in extended data; Y value", false) { } }
    public class DxfCode1030 : DxfCodeRange { public DxfCode1030() : base(1030, 1030, "Point in extended data; Z value", false) { } }
    /// <summary>
    /// The 1011/1021/1031 triple follows the same X/Y/Z spacing as 1010/1020/1030 but carries
    /// separate texts.
    /// </summary>
    public class DxfCode1011 : DxfCodeRange { public DxfCode1011() : base(1011, 1011, "3D world space position in extended data; X value", false) { } }
    public class DxfCode1021 : DxfCodeRange { public DxfCode1021() : base(1021, 1021, "3D world space position in extended data; Y value", false) { } }
    public class DxfCode1031 : DxfCodeRange { public DxfCode1031() : base(1031, 1031, "3D world space position in extended data; Z value", false) { } }
    public class DxfCode1012 : DxfCodeRange { public DxfCode1012() : base(1012, 1012, "3D world space displacement in extended data; X value", false) { } }
    public class DxfCode1022 : DxfCodeRange { public DxfCode1022() : base(1022, 1022, "3D world space displacement in extended data; Y value", false) { } }
    public class DxfCode1032 : DxfCodeRange { public DxfCode1032() : base(1032, 1032, "3D world space displacement in extended data; Z value", false) { } }
    /// <summary>
    /// The 1013/1023/1033 triple completes the extended-data point groups; no entry covers codes
    /// 1034–1039.
    /// </summary>
    public class DxfCode1013 : DxfCodeRange { public DxfCode1013() : base(1013, 1013, "3D world space direction in extended data; X value", false) { } }
    public class DxfCode1023 : DxfCodeRange { public DxfCode1023() : base(1023, 1023, "3D world space direction in extended data; Y value", false) { } }
    public class DxfCode1033 : DxfCodeRange { public DxfCode1033() : base(1033, 1033, "3D world space direction in extended data; Z value", false) { } }
    /// <summary>
    /// Codes 1040, 1041 and 1042 are separate entries, so each floating-point extended value gets
    /// its own text.
    /// </summary>
    public class DxfCode1040 : DxfCodeRange { public DxfCode1040() : base(1040, 1040, "Extended data double-precision floating-point value", false) { } }
    public class DxfCode1041 : DxfCodeRange { public DxfCode1041() : base(1041, 1041, "Extended data distance value", false) { } }
    public class DxfCode1042 : DxfCodeRange { public DxfCode1042() : base(1042, 1042, "Extended data scale factor", false) { } }
    /// <summary>
    /// Codes 1043–1069 have no entry, so a lookup between 1042 and 1070 returns the unknown
    /// description.
    /// </summary>
    public class DxfCode1070 : DxfCodeRange { public DxfCode1070() : base(1070, 1070, "Extended data 16-bit signed integer", false) { } }
    /// <summary>
    /// 1071 is the highest code with an entry; any larger code, such as 1072 or 2000, falls back to
    /// the unknown description.
    /// </summary>
    public class DxfCode1071 : DxfCodeRange { public DxfCode1071() : base(1071, 1071, "Extended data 32-bit signed long", false) { } }
}
