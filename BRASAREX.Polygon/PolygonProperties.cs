/*
 * Reads and writes a polygon node's settings as strings in its CustomFields, falling back to
 * defaults when a field is absent. Numbers and colors are written in invariant culture, and colors
 * are stored as ARGB integers. Vertices are stored as one string of x#y pairs and parsed once into
 * a list that is cached in the node's indexer under the same key. Each vertex mutator
 * re-serializes from that cached list, writes the new string and clears the cache. It then updates
 * the node's Polygon template, if it has one, so its inner nodes match.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	internal static class PolygonProperties
	{
		public static bool BorderVisibility(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A missing field means the border is visible; a value that is present must parse as a
			// Boolean.
			return node.CustomFields["Polygon.BorderIsVisible"] == null ||
			       Boolean.Parse(node.CustomFields["Polygon.BorderIsVisible"]);
		}

		public static void SetBorderVisibility(this INode node, bool value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BorderIsVisible"] = value.ToString(CultureInfo.InvariantCulture);
		}


		public static Color BorderColor(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A null or empty field falls back to black; otherwise the stored value is a signed
			// ARGB integer.
			if (!String.IsNullOrEmpty(node.CustomFields["Polygon.BorderColor"]))
				return Int32.Parse(node.CustomFields["Polygon.BorderColor"]).FromArgb();

			return Colors.Black;
		}

		public static void SetBorderColor(this INode node, Color value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BorderColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
		}


		public static double BorderThickness(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A missing thickness defaults to 1.
			return Double.Parse(node.CustomFields["Polygon.BorderThickness"] ?? "1", CultureInfo.InvariantCulture);
		}

		public static void SetBorderThickness(this INode node, double value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BorderThickness"] = value.ToString(CultureInfo.InvariantCulture);
		}


		public static bool BackgroundVisibility(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A missing field defaults to true, so the background is shown.
			return Boolean.Parse(node.CustomFields["Polygon.BackgroundIsVisible"] ?? Boolean.TrueString);
		}

		public static void SetBackgroundVisibility(this INode node, bool value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BackgroundIsVisible"] = value.ToString(CultureInfo.InvariantCulture);
		}


		public static Color BackgroundColor(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// A null or empty field gives DesignerBlue as the default fill.
			if (String.IsNullOrEmpty(node.CustomFields["Polygon.BackgroundColor"]))
				return StandardColors.DesignerBlue;

			return Int32.Parse(node.CustomFields["Polygon.BackgroundColor"]).FromArgb();
		}

		public static void SetBackgroundColor(this INode node, Color value)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BackgroundColor"] = value.ToArgb().ToString(CultureInfo.InvariantCulture);
		}


		public static Guid? HatchingId(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// SetHatchingId stores an empty string for null, which reads back here as null.
			if (!String.IsNullOrEmpty(node.CustomFields["Polygon.BackgroundHatchingId"]))
				return Guid.Parse(node.CustomFields["Polygon.BackgroundHatchingId"]);

			return null;
		}

		public static void SetHatchingId(this INode node, Guid? hatchingId)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			node.CustomFields["Polygon.BackgroundHatchingId"] = (hatchingId != null) ? hatchingId.ToString() : String.Empty;
		}


		public static IList<Point> ExtraNodes(this INode node)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			// The cached list must be a List<Point>, or the cast throws. The mutators clear the
			// cache so that the next read parses the string again.
			if (node["Polygon.Points"] != null)
				return (List<Point>)node["Polygon.Points"];

			var nodes = new List<Point>();
			if (!String.IsNullOrEmpty(node.CustomFields["Polygon.Points"]))
			{
				// Pairs are separated by ';' and coordinates by '#'. For example, "10#0;25.5#-4"
				// gives (10,0) and (25.5,-4). Pieces with fewer than two parts are skipped, such
				// as the single empty piece that comes from an empty string.
				string[] pointStrings = node.CustomFields["Polygon.Points"].Split(';');
				foreach (string pointString in pointStrings)
				{
					string[] coords = pointString.Split('#');
					if (coords.Length >= 2)
						nodes.Add(new Point(Double.Parse(coords[0], CultureInfo.InvariantCulture),
						                    Double.Parse(coords[1], CultureInfo.InvariantCulture)));
				}
			}

			node["Polygon.Points"] = nodes;

			return nodes;
		}

		/// <summary>
		/// Добавление вершины полигона.
		/// </summary>
		/// <param name="node">Узел полигона.</param>
		/// <param name="nodeIndex">Индекс перед которым нужно добавить вершину; null, если добавлять в конец</param>
		/// <param name="nodeLocation">Координаты добавляемой вершины.</param>
		public static void AddExtraNode(this INode node, Point nodeLocation, int? nodeIndex = null)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			var sb = new StringBuilder();

			// Every existing vertex is written back, with the new one placed just before position
			// nodeIndex. For example, A;B;C with nodeIndex 1 gives A;N;B;C. A null, negative or
			// too large index never matches, so N is appended at the end.
			int i = 0;
			bool added = false;
			foreach (Point point in node.ExtraNodes())
			{
				if (sb.Length != 0) sb.Append(';');

				if (i != nodeIndex)
				{
					sb.Append(point.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(point.Y.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					sb.Append(nodeLocation.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(nodeLocation.Y.ToString(CultureInfo.InvariantCulture));
					sb.Append(';');
					sb.Append(point.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(point.Y.ToString(CultureInfo.InvariantCulture));
					added = true;
				}
				++i;
			}
			if (!added)
			{
				if (sb.Length != 0) sb.Append(';');
				sb.Append(nodeLocation.X.ToString(CultureInfo.InvariantCulture));
				sb.Append('#');
				sb.Append(nodeLocation.Y.ToString(CultureInfo.InvariantCulture));
			}

			// The string is written first and the cache cleared after, which keeps the two in
			// step; the template then rebuilds its inner nodes from the new list.
			node.CustomFields["Polygon.Points"] = sb.ToString();
			node["Polygon.Points"] = null;
			if (node.Template is Polygon)
				((Polygon)node.Template).PopulateInnerNodes();
		}

		/// <summary>
		/// Удаление вершины полигона.
		/// </summary>
		/// <param name="node">Узел полигона.</param>
		/// <param name="polygonNodeIndex">Индекс вершины для удаления.</param>
		public static void RemoveExtraNode(this INode node, int polygonNodeIndex)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			var sb = new StringBuilder();

			int i = 0;
			foreach (Point point in node.ExtraNodes())
			{
				// The separator is added only before kept vertices, so removing the first one
				// leaves no leading ';'. An index outside the list rewrites the same points.
				if (i != polygonNodeIndex)
				{
					if (sb.Length != 0) sb.Append(';');

					sb.Append(point.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(point.Y.ToString(CultureInfo.InvariantCulture));
				}
				++i;
			}

			node.CustomFields["Polygon.Points"] = sb.ToString();
			node["Polygon.Points"] = null;
			var polygonTemplate = node.Template as Polygon;
			if (polygonTemplate != null)
				polygonTemplate.PopulateInnerNodes();
		}

		/// <summary>
		/// Замена вершины полигона.
		/// </summary>
		/// <param name="node">Узел полигона.</param>
		/// <param name="polygonNodeIndex">Индекс заменяемой вершины.</param>
		/// <param name="polygonNode">Координаты вершины.</param>
		public static void ReplaceExtraNode(this INode node, int polygonNodeIndex, Point polygonNode)
		{
			if (node == null)
				throw new ArgumentNullException("node");

			var sb = new StringBuilder();

			int i = 0;
			foreach (Point point in node.ExtraNodes())
			{
				// Only the point at polygonNodeIndex changes; an out-of-range index rewrites the
				// list unchanged.
				if (sb.Length != 0) sb.Append(';');

				if (i != polygonNodeIndex)
				{
					sb.Append(point.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(point.Y.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					sb.Append(polygonNode.X.ToString(CultureInfo.InvariantCulture));
					sb.Append('#');
					sb.Append(polygonNode.Y.ToString(CultureInfo.InvariantCulture));
				}
				++i;
			}

			node.CustomFields["Polygon.Points"] = sb.ToString();
			node["Polygon.Points"] = null;
			var polygonTemplate = node.Template as Polygon;
			// Instead of rebuilding all inner nodes, only the one for this vertex is moved. Inner
			// nodes are offset by one, so vertex i maps to InnerNodes[i+1], and the bounds check
			// skips indexes that have no such entry.
			if (polygonTemplate != null && 0 <= polygonNodeIndex && polygonNodeIndex + 1 < polygonTemplate.InnerNodes.Count)
				polygonTemplate.InnerNodes[polygonNodeIndex + 1].Location = polygonNode;
		}
	}
}
