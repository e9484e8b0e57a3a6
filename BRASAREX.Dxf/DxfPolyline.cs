/*
 * Holds a polyline whose vertices are stored as separate VERTEX entities and closed by a SEQEND
 * entity. ReadDxf treats the following VERTEX groups as part of this polyline and passes each one
 * to DxfVertex.ReadDxf, which builds the list in file order. WriteDxf writes the header, each
 * vertex and a SEQEND entity whose handle and layer are derived from the polyline's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRASAREX.Dxf
{
    public class DxfPolyline : DxfEntity
    {
        public const string PolylineStart = "POLYLINE";
        public const string SequenceEnd = "SEQEND";

        public override string StartElement { get { return PolylineStart; } }

        /// <summary>
        /// A fresh copy on each call, so changing it does not change the polyline.
        /// </summary>
        public IList<DxfVertex> Vertices { get { return _vertices.ToList(); } }

        public void AddVertex(DxfVertex vertex)
        {
            if (vertex == null)
            {
                throw new ArgumentNullException(nameof(vertex));
            }

            // A vertex already in the list (by Equals) is not added again, so duplicates can
            // arrive only through ReadDxf.
            if (!_vertices.Contains(vertex))
            {
                _vertices.Add(vertex);
            }
        }

        public void RemoveVertex(DxfVertex vertex)
        {
            if (vertex == null)
            {
                throw new ArgumentNullException(nameof(vertex));
            }

            if (_vertices.Contains(vertex))
            {
                _vertices.Remove(vertex);
            }
        }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var result = true;
            // Any earlier vertices are dropped so a read rebuilds the list from scratch.
            _vertices.Clear();

            var startAsc = new DxfElement(0);
            if (!startAsc.ReadDxf(reader))
            {
                result = false;
            }
            // Unlike the other entities, a 0 line does not stop the loop when the next line is
            // VERTEX, so the vertex entities are read here. The loop ends at the first 0 group
            // that does not start a VERTEX, such as SEQEND, which is left for the caller.
            while ((reader.CurrentLine != "0" || reader.NextLine == "VERTEX") && reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
            {
                if (reader.CurrentLine == "8") // Layer name
                {
                    var layer = new DxfValue();
                    if (layer.ReadDxf(reader))
                    {
                        Layer = layer.Value; 
                        continue;
                    }
                    else
                    {
                        reader.ReadLine();
                        result = false;
                    }
                }
                else if (reader.CurrentLine == "5") // Entity ID
                {
                    var id = new DxfValue();
                    if (id.ReadDxf(reader))
                    {
                        Id = id.Value; 
                        continue;
                    }
                    else
                    {
                        reader.ReadLine();
                        result = false;
                    }
                }
                else if (reader.NextLine == "VERTEX") // Vertex data element
                {
                    var vertex = new DxfVertex();
                    if (vertex.ReadDxf(reader))
                    {
                        _vertices.Add(vertex);
                    }
                    else
                    {
                        // A vertex that fails to read is not kept, one extra line is skipped, and
                        // the whole read is reported as failed.
                        reader.ReadLine();
                        result = false;
                    }
                }
                else
                {
                    reader.ReadLine();
                    reader.ReadLine();
                }
            }

            return result;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            // Group 70 is always written with the value 8, whatever the vertices are.
            writer.WriteLine(70); writer.WriteLine(8);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // Group 66 is written as 1 when there is at least one vertex and as 0 when the list is
            // empty.
            if (_vertices.Any())
            {
                writer.WriteLine(66); writer.WriteLine(1);
            }
            else
            {
                writer.WriteLine(66); writer.WriteLine(0);
            }

            var vertices = _vertices.ToList();
            for (int index = 0; index < vertices.Count; index++)
            {
                vertices[index].WriteDxf(writer);
            }

            // Next element
            writer.WriteLine(0); writer.WriteLine(SequenceEnd);
            // The SEQEND handle is the polyline's Id with "e" appended, e.g. "2A" becomes "2Ae"; a
            // null Id gives just "e".
            writer.WriteLine(5); writer.WriteLine(Id + "e");
            writer.WriteLine(8); writer.WriteLine(Layer);
        }

        public override string ToString()
        {
            return String.Format("POLYLINE: {0} ({1})", Layer ?? "", Vertices.Count);
        }

        private readonly List<DxfVertex> _vertices = new List<DxfVertex>();
    }
}
