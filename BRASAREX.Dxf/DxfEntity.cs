/*
 * Base for every DXF entity: each holds a handle (Id) and a layer and must read and write itself
 * through a reader or writer. The three protected helpers each read one group with DxfValue, parse
 * its text, and pass a valid result to a callback, so a subclass can fill any property with a
 * lambda. Each helper returns false and stores nothing when reading or parsing fails.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    public abstract class DxfEntity : IDxfSerializable
    {
        #region Properties and Constructors

        public abstract string StartElement { get; }

        public string Id { get; set; }

        public string Layer { get; set; }
        #endregion

        #region Methods

        public abstract bool ReadDxf(IDxfReader reader);

        public abstract void WriteDxf(StreamWriter writer);
        #endregion

        #region Protected

        /// <summary>
        /// Accepts any non-empty text; an empty or null value counts as a failure and the callback
        /// is not run.
        /// </summary>
        protected bool ReadStringValue(IDxfReader reader, Action<string> saveAction)
        {
            bool result = true;
            var value = new DxfValue();
            if (value.ReadDxf(reader))
            {
                string val = value.Value;
                if (!string.IsNullOrEmpty(val))
                {
                    saveAction(val);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // When DxfValue cannot read the group, two lines are skipped so the caller's loop
                // still moves past the pair.
                result = false;
                reader.ReadLine();
                reader.ReadLine();
            }
            return result;
        }

        protected bool ReadIntegerValue(IDxfReader reader, Action<int> saveAction)
        {
            bool result = true;
            var value = new DxfValue();
            if (value.ReadDxf(reader))
            {
                string val = value.Value;
                int intValue = 0;
                // NumberStyles.Any allows sign, thousands separators, currency symbol and
                // surrounding spaces, so " 1,024 " gives 1024; a fraction such as "3.5" fails, and
                // the value stays unset.
                if (Int32.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out intValue))
                {
                    saveAction(intValue);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
                reader.ReadLine();
                reader.ReadLine();
            }
            return result;
        }

        protected bool ReadCoordinate(IDxfReader reader, Action<double> saveAction)
        {
            bool result = true;
            var value = new DxfValue();
            if (value.ReadDxf(reader))
            {
                string val = value.Value;
                double coord = 0.0d;
                // Parsed with invariant culture and NumberStyles.Any: "2.5" gives 2.5, "1E3" gives
                // 1000, and "1,500.5" gives 1500.5 because commas are read as thousands
                // separators.
                if (Double.TryParse(val, NumberStyles.Any, CultureInfo.InvariantCulture, out coord))
                {
                    saveAction(coord);
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
                reader.ReadLine();
                reader.ReadLine();
            }
            return result;
        }
        #endregion
    }
}
