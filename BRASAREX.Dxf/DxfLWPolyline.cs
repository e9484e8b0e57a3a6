/*
 * Holds a lightweight polyline as one elevation and an ordered list of 2D vertices, with read and
 * write in DXF group form. ReadDxf builds a vertex from each group 10 followed directly by a group
 * 20, and takes the elevation from group 38. WriteDxf writes the vertex count, the elevation and
 * then each vertex's X and Y in turn. The vertex list lives only inside the object; callers change
 * it through AddVertex and RemoveVertex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BRASAREX.Dxf
{
    public class DxfLWPolyline : DxfEntity
    {
        public const string LWPolylineStart = "LWPOLYLINE";

        public override string StartElement { get { return LWPolylineStart; } }

        /// <summary>
        /// Each call builds a new list, so adding to or removing from the result leaves this
        /// polyline unchanged.
        /// </summary>
        public IList<DxfVertex2D> Vertices { get { return _vertices.ToList(); } }

        public double Z { get; set; }

        public void AddVertex(DxfVertex2D vertex)
        {
            if (vertex == null)
            {
                throw new ArgumentNullException(nameof(vertex));
            }

            // Vertices are kept in insertion order; a repeated point is stored again.
            _vertices.Add(vertex);
        }

        public void RemoveVertex(DxfVertex2D vertex)
        {
            if (vertex == null)
            {
                throw new ArgumentNullException(nameof(vertex));
            }

            // Removes only the first matching vertex; a point stored twice keeps its other copy,
            // and an absent vertex is ignored.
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
            // Vertices from an earlier read are dropped before parsing starts, so a second read
            // replaces them rather than appending.
            _vertices.Clear();

            var startAsc = new DxfElement(0);
            if (!startAsc.ReadDxf(reader))
            {
                result = false;
            }
            // Ends at the next 0 group, an ENDSEC or end of input; no nested entities belong to
            // this type.
            while (reader.CurrentLine != "0" && reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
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
                else if (reader.CurrentLine == "10") // Point X coordinate
                {
                    var vertex = new DxfVertex2D();
                    // A vertex needs its 10 group to be followed at once by its 20 group. If
                    // anything else follows the X value, the half-read vertex is dropped without
                    // marking the read as failed.
                    if (ReadCoordinate(reader, value => vertex.X = value))
                    {
                        if (reader.CurrentLine == "20") // Point Y coordinate
                        {
                            if (ReadCoordinate(reader, value => vertex.Y = value))
                            {
                                // Vertices are kept in input order, including repeated points.
                                _vertices.Add(vertex);
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (reader.CurrentLine == "38") // Elevation
                {
                    // Group 38 is stored in Z, the one elevation for the whole polyline.
                    result &= ReadCoordinate(reader, value => Z = value);
                }
                else
                {
                    // Other groups are skipped, including the 90 vertex count; the count is
                    // rebuilt from the vertices found.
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

            // Entity header: type, handle and layer, each as a code line and a value line.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // Vertex count and elevation go before the vertices; each vertex writes its 10 and then its 20.
            writer.WriteLine(90); writer.WriteLine(_vertices.Count.ToString(CultureInfo.InvariantCulture));
            // Elevation is written once; vertices carry only X and Y.
            writer.WriteLine(38); writer.WriteLine(Z.ToString(CultureInfo.InvariantCulture));

            // The vertices are copied to a list so they are written in one pass in their
            // stored order.
            var vertices = _vertices.ToList();
            for (int index = 0; index < vertices.Count; index++)
            {
                var vert = vertices[index];
                writer.WriteLine(10); writer.WriteLine(vert.X.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(20); writer.WriteLine(vert.Y.ToString(CultureInfo.InvariantCulture));
            }
        }

        public override string ToString()
        {
            // A null layer prints as empty, e.g. a null layer with 3 vertices gives "LWPOLYLINE:
            // (3)".
            return String.Format("LWPOLYLINE: {0} ({1})", Layer ?? "", Vertices.Count);
        }

        /// <summary>
        /// List storage keeps the vertices in input or insertion order.
        /// </summary>
        private readonly List<DxfVertex2D> _vertices = new List<DxfVertex2D>();
    }
}
