/*
 * Reads or writes a single DXF group whose code must match the number given at construction.
 * ReadDxf checks the current line against that code before any reading and copies the parsed value
 * into Value.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    public class DxfElement : IDxfSerializable
    {
        public DxfElement(int expectedCode)
        {
            ExpectedCode = expectedCode;
            // The code is turned into its invariant string once so each read only needs a string
            // compare, e.g. 0 becomes "0".
            _expectedCodeStr = expectedCode.ToString(CultureInfo.InvariantCulture);
        }

        public int ExpectedCode { get; private set; }

        public string Value { get; private set; }

        public bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // A mismatch returns false before anything is consumed, so the caller can try
            // something else at the same position.
            if (reader.CurrentLine != _expectedCodeStr)
            {
                return false;
            }

            // The parser is static and shared by every DxfElement, so Value is copied out straight
            // after the read.
            var result = _dxfValue.ReadDxf(reader);
            Value = _dxfValue.Value;
            return result;
        }

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // Value is null until a read succeeds, which writes an empty value line.
            writer.WriteLine(ExpectedCode);
            writer.WriteLine(Value);
        }

        public override string ToString()
        {
            return _dxfValue.ToString();
        }

        private string _expectedCodeStr;
        private static DxfValue _dxfValue = new DxfValue();
    }
}
