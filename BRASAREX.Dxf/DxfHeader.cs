using System;
using System.Collections.Generic;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Content of the HEADER section: variables, each a 9/$NAME pair and its values.
    /// </summary>
    public class DxfHeader : DxfSectionContent
    {
        public const string HeaderStart = "HEADER";
        public override string Name => HeaderStart;

        public void AddVariable(DxfHeaderVariable variable)
        {
            if (variable == null) throw new ArgumentNullException(nameof(variable));
            _variables.Add(variable);
        }

        public override DxfSectionContent Copy()
        {
            return new DxfHeader();
        }

        /// <summary>
        /// The header is not read back: DxfSection reads past it up to its ENDSEC.
        /// </summary>
        public override bool ReadDxf(IDxfReader reader)
        {
            return true;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            foreach (var variable in _variables)
                variable.WriteDxf(writer);
        }

        private readonly List<DxfHeaderVariable> _variables = new List<DxfHeaderVariable>();
    }

    /// <summary>
    /// One header variable: 9/Name, then its values (e.g. 1/AC1009 for $ACADVER).
    /// </summary>
    public class DxfHeaderVariable
    {
        public string Name { get; set; }

        public void AddValue(DxfValue value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            _values.Add(value);
        }

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            writer.WriteLine(9);
            writer.WriteLine(Name);
            foreach (var value in _values)
                value.WriteDxf(writer);
        }

        private readonly List<DxfValue> _values = new List<DxfValue>();
    }
}
