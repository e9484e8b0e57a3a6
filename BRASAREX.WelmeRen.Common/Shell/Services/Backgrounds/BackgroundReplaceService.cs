/*
 * Replaces background images in the scene with visual-image nodes built from node template 1008,
 * guided by static lists of document ids. CheckActiveBackgroundImages walks a snapshot of the
 * scene's backgrounds: ids in CorruptedBackgroundFiles are left as they are, ids in
 * BackgroundFilesForDeletion are removed from the scene, and each other image gets a new node at
 * its location pointing at the same document. An image is removed only after its replacement
 * succeeds. AddNewVisualImage imports a file as a background-image document and places a node for
 * it at the mouse position. The static lists are shared by every instance and are reset only by
 * CleanCorruptedStorage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common.Common;
using Ninject;
using NLog;

namespace BRASAREX.WelmeRen.Common.Shell.Services.Backgrounds
{
    public class BackgroundReplaceService
    {
        /// <summary>
        /// Ids are matched with List.Contains, which compares strings exactly.
        /// </summary>
        public static List<string> BackgroundFilesForDeletion = new List<string>();
        public static List<string> CorruptedBackgroundFiles = new List<string>();
        public static List<string> CorruptedBackgroundResponseQueue = new List<string>();

        private string _fileName;

        /// <summary>
        /// Template code that both AddNewVisualImage and ReplaceBackground search for; when no
        /// template has it, both return false and add nothing.
        /// </summary>
        private readonly int _visualImageCode = 1008;

        public BackgroundReplaceService()
        {

        }

        public static void CleanCorruptedStorage()
        {
            BackgroundFilesForDeletion = new List<string>();
            CorruptedBackgroundFiles = new List<string>();
            CorruptedBackgroundResponseQueue = new List<string>();
        }

        public bool AddNewVisualImage(string fileName)
        {
            _fileName = fileName ?? throw new ArgumentNullException(nameof(fileName));

            try
            {
                var docInternalName = IoC.Shell.DataProvider.ImportDocument(_fileName, Document.DocumentTypes.BackgroundImage, null);
                // A null internal name ends the call with false before any node is created.
                if (docInternalName == null) { return false; }
                        
                var visualImageNodeTemplate = IoC.Default.Get<INodeTemplateService>().Templates.FirstOrDefault(w => w.Code == _visualImageCode);
                if (visualImageNodeTemplate == null)
                {
                    return false;
                }

                // The node is made by running the add command and then fetched through
                // LastAddedNode; location and document id are set before the handlers see it.
                var visualImageCommand = new AddNodeShellCommand(visualImageNodeTemplate);
                visualImageCommand.Execute(null);
                var visualImage = visualImageCommand.LastAddedNode;
                visualImage.Location = IoC.Navigator.MouseLocation;
                visualImage.DocumentId = docInternalName;

                InvokeHandlers(visualImage);
            }
            catch (Exception ex)
            {
                // Any exception is logged by message only and reported as false; a node added
                // before the failure stays in the scene.
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same steps as AddNewVisualImage, but it reuses an existing document id, places the node
        /// at the given location and finishes the current algorithm at that point.
        /// </summary>
        private bool ReplaceBackground(Point location, string docInternalName)
        {
            LogManager.GetCurrentClassLogger().Info($"Попытка заменить фоновое изображение {docInternalName}.");

            try
            {
                if (docInternalName == null) return false;
                _fileName = docInternalName;

                var visualImageNodeTemplate = IoC.Default.Get<INodeTemplateService>().Templates.FirstOrDefault(w => w.Code == _visualImageCode);
                if (visualImageNodeTemplate == null)
                {
                    return false;
                }

                var visualImageCommand = new AddNodeShellCommand(visualImageNodeTemplate);
                visualImageCommand.Execute(null);
                var visualImage = visualImageCommand.LastAddedNode;
                visualImage.Location = location;
                visualImage.DocumentId = docInternalName;

                InvokeHandlers(visualImage);
                IoC.Algorithm.Current.Finish(location);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex.Message);
                return false;
            }

            LogManager.GetCurrentClassLogger().Info($"Успех.");
            return true;
        }

        private static bool ReplaceBackgroundWithVisualImage(IBackgroundImage background, BackgroundReplaceService service)
        {
            var docInternalName = background.Document().Id;
            // A background whose document has an empty id is not replaced, so the caller keeps it
            // in the scene.
            if (string.IsNullOrEmpty(docInternalName)) return false;

            return service.ReplaceBackground(background.Location, docInternalName);
        }

        private void InvokeHandlers(INode node)
        {
            foreach (var handler in IoC.AttachmentHandlers())
            {
                handler.Attach(node);
            }
        }

        public static void CheckActiveBackgroundImages()
        {
            // ToArray takes a snapshot because the loop removes images from the scene while it
            // walks them.
            foreach (var image in IoC.Scene.BackgroundImages.ToArray())
            {
                if (CorruptedBackgroundFiles.Contains(image.Document().Id))
                {
                    continue;
                }

                if (BackgroundFilesForDeletion.Contains(image.Document().Id))
                {
                    IoC.Scene.RemoveVisualObject(image);
                    // The mark is consumed once: after one image with this id is removed, a later
                    // image with the same id is replaced instead of removed.
                    BackgroundFilesForDeletion.Remove(image.Document().Id);
                    continue;
                }

                // On failure the original background stays in the scene untouched.
                if (!ReplaceBackgroundWithVisualImage(image, new BackgroundReplaceService()))
                {
                    continue;
                }

                // Removed only once its replacement node exists.
                IoC.Scene.RemoveVisualObject(image);
            }
        }

        public static void DeleteCorruptedFilesBeforeSavingSchema()
        {
            CheckActiveBackgroundImages();
        }

        /// <summary>
        /// Runs the replacement pass first and then clears all three lists, so marks set before the
        /// call count only for that one pass.
        /// </summary>
        public static void RemoveCorruptedBackgroundsBeforeSavingSchema()
        {
            DeleteCorruptedFilesBeforeSavingSchema();
            CleanCorruptedStorage();
        }
    }
}
