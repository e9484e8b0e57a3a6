using System.Linq;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Base for a description of one numeric group code or code range; each subclass answers for
    /// the codes it covers.
    /// </summary>
    public abstract class DxfCodeDescription
    {
        public abstract bool IsApplicable(int code);

        /// <summary>
        /// Returns the first entry in _codes whose IsApplicable accepts the code, so order in that
        /// array decides overlaps; codes nobody claims fall back to _anyCode and never yield null.
        /// </summary>
        public static DxfCodeDescription CodeDescription(int code)
        {
            return _codes.FirstOrDefault(d => d.IsApplicable(code)) ?? _anyCode;
        }

        public override string ToString()
        {
            return Description;
        }

        public abstract string Description { get; }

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

    public class DxfCode90_99 : DxfCodeDescription
    {
        public override bool IsApplicable(int code)
        {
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

    public class DxfCode999 : DxfCodeDescription
    {
        public override bool IsApplicable(int code)
        {
            // A one-value range, so only code 999 matches.
            return 999 <= code && code <= 999;
        }

        public override string Description
        {
            get { return "DXF: The 999 group code indicates that the line following it is a comment string. SAVEAS does not include such groups in a DXF output file, but OPEN honors them and ignores the comments. You can use the 999 group to include comments in a DXF file that you've edited"; }
        }

        public override bool IsFixed
        {
            get { return false; }
        }
    }
}
