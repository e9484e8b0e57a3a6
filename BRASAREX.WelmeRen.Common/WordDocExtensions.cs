using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX.WelmeRen.Common
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

    public static class WordDocExtensions
    {

        /// <summary>
        /// Implementation of setting bookmark text
        /// </summary>
        public static bool SetBookmarkText(this DocumentFormat.OpenXml.Wordprocessing.Document document, string bookmarkName, string text)
        {
            //get bookmark by name
            var bookmarkStart = document.Descendants<BookmarkStart>().FirstOrDefault(item => item.Name.Value == bookmarkName);

            //no bookmark by name
            if (bookmarkStart == null)
            {
                // Returns false when the name is not found, when no end marker shares the
                // start's Id, or when the end marker lies neither beside the start nor in a block
                // after the start's paragraph.
                return false;
            }

            //get end marker of bookmark
            var bookmarkEnd = document.Descendants<BookmarkEnd>().FirstOrDefault(item => item.Id.Value == bookmarkStart.Id);

            if (bookmarkEnd == null)
            {
                return false;
            }

            // An end in a later block: the blocks between go whole, and the end's own paragraph
            // loses what stands before the end, except its properties.
            if (bookmarkEnd.Parent != bookmarkStart.Parent)
            {
                var blocksAfter = bookmarkStart.Parent.ElementsAfter().ToList();
                int endBlock = blocksAfter.FindIndex(item => item == bookmarkEnd || item.Descendants().Contains(bookmarkEnd));
                if (endBlock < 0)
                {
                    return false;
                }
                var between = blocksAfter.Take(endBlock).ToList();
                if (bookmarkEnd.Parent != bookmarkStart.Parent.Parent)
                {
                    between.AddRange(bookmarkEnd.ElementsBefore().Where(item => !(item is ParagraphProperties)));
                }
                between.ForEach(item => item.Remove());
            }

            //get all items between start and end
            var itemsToRemove = new List<OpenXmlElement>();
            OpenXmlElement element = bookmarkStart;

            RunProperties runProperties = null;
            // Only siblings of the start are walked. When the end sits under a different parent,
            // the walk runs to the last sibling, the rest of the bookmark in this paragraph.
            while (element != null && element != bookmarkEnd)
            {
                // The start marker is kept so that the new run can be inserted after it; the end
                // marker is never collected.
                if (element != bookmarkStart)
                {
                    itemsToRemove.Add(element);
                }

                element = element.NextSibling();

                //save last used run property
                if (element is Run run)
                {
                    var runProp = run.RunProperties;
                    if (runProp != null)
                    {
                        // The last run before the end that has properties wins. They are cloned
                        // because the run that owns them is removed below, and an element that
                        // already has a parent cannot be appended to the new run.
                        runProperties = (RunProperties)runProp.Clone();
                    }
                }
            }


            //remove items
            foreach (var itemToRemove in itemsToRemove)
            {
                // Removal waits until the walk ends, because a removed element loses its siblings
                // and NextSibling would stop early.
                itemToRemove?.Remove();
            }

            //append new text
            var newRun = new Run();
            newRun.Append(runProperties ?? new RunProperties());
            newRun.Append(new Text(text));
            // The new run sits between the markers, so the text stays inside the bookmark and can
            // be replaced again.
            bookmarkStart.InsertAfterSelf(newRun);
            return true;
        }

        /// <summary>
        /// Removes a table row with a bookmark placed in it
        /// </summary>
        public static void RemoveTableRow(this DocumentFormat.OpenXml.Wordprocessing.Document document, string insideRowBookmarkName)
        {
            var tableRow = FindTableRowWithBookmarkInside(document, insideRowBookmarkName);
            if (tableRow != null)
            {
                tableRow.Remove();
            }
        }

        /// <summary>
        /// Matches only when the start marker sits directly in a paragraph that sits directly in a
        /// cell of a row. Any other nesting returns null.
        /// </summary>
        public static TableRow FindTableRowWithBookmarkInside(DocumentFormat.OpenXml.Wordprocessing.Document document, string bookmarkName)
        {
            var bookmarkStart = document.Descendants<BookmarkStart>().FirstOrDefault(item => item.Name.Value == bookmarkName);

            //no bookmark by name
            if (bookmarkStart == null)
            {
                return null;
            }

            //find table row
            if (!(bookmarkStart.Parent is Paragraph paragraph))
            {
                return null;
            }

            if (!(paragraph.Parent is TableCell cell))
            {
                return null;
            }

            if (!(cell.Parent is TableRow row))
            {
                return null;
            }

            return row;
        }

        public static Table FindTableWithBookmarkInside(this DocumentFormat.OpenXml.Wordprocessing.Document document, string bookmarkName)
        {
            var row = FindTableRowWithBookmarkInside(document, bookmarkName);

            if (row == null)
            {
                return null;
            }

            //row inside the table
            if (!(row.Parent is Table table))
            {
                return null;
            }

            return table;
        }

        public static TableCell CreateTableCell(this string innerText, JustificationValues justification = JustificationValues.Left)
        {
            return CreateTableCell(innerText, new TableCellProperties(), justification);
        }

        public static TableCell CreateTableCell(this string innerText, TableCellProperties cellProperties, JustificationValues justification = JustificationValues.Left)
        {
            // The properties are cloned, so one instance can be passed for many cells.
            return new TableCell(
                (TableCellProperties)cellProperties.Clone(),
                new Paragraph(
                    new ParagraphProperties(
                        new Justification
                        {
                            Val = justification
                        }
                    ),
                    new Run(
                        new Text
                        {
                            Text = innerText
                        })));
        }

        public static TableCell CreateTableCell(this string innerText, TableCellBorders cellBorders, JustificationValues justification = JustificationValues.Left)
        {
            return CreateTableCell(innerText,
                new TableCellProperties(
                    (TableCellBorders)cellBorders.Clone(),
                    new TableCellVerticalAlignment()
                    {
                        Val = TableVerticalAlignmentValues.Center
                    }), justification);
        }

        public static void DeleteBookmarkContent(this DocumentFormat.OpenXml.Wordprocessing.Document document, string bookmarkName)
        {
            //get bookmark by name
            var bookmarkStart = document.Descendants<BookmarkStart>().FirstOrDefault(item => item.Name.Value == bookmarkName);

            //no bookmark by name
            if (bookmarkStart == null)
            {
                return;
            }

            //get end marker of bookmark
            var bookmarkEnd = document.Descendants<BookmarkEnd>().FirstOrDefault(item => item.Id.Value == bookmarkStart.Id);

            if (bookmarkEnd == null)
            {
                return;
            }

            //climb to the element placed directly under the body
            OpenXmlElement parentBookmarkStart = bookmarkStart;
            // Works with whole block-level elements under the body, so the content between the
            // markers can be removed even when it spans paragraphs or tables.
            while (parentBookmarkStart.Parent != null && !(parentBookmarkStart.Parent is Body))
            {
                parentBookmarkStart = parentBookmarkStart.Parent;
            }

            if (parentBookmarkStart == null)
            {
                return;
            }

            //climb to the element placed directly under the body
            OpenXmlElement parentBookmarkEnd = bookmarkEnd;
            while (parentBookmarkEnd.Parent != null && !(parentBookmarkEnd.Parent is Body))
            {
                parentBookmarkEnd = parentBookmarkEnd.Parent;
            }

            if (parentBookmarkEnd == null)
            {
                return;
            }

            //Remove all elements from parentBookmarkStart to parentBookmarkEnd
            OpenXmlElement next = parentBookmarkStart;
            while (next != null)
            {
                var current = next;
                // The next element is read before removing, because a removed element has no
                // siblings.
                next = next.NextSibling();
                //don't remove parentBookmarkEnd
                if (current == parentBookmarkEnd)
                {
                    // The block holding the end marker is kept. When both markers share one block,
                    // nothing is removed.
                    break;
                }

                current.Remove();
            }
        }
    }
}
