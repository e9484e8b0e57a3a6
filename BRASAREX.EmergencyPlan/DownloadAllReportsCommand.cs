/*
 * Asks for a folder, then downloads a report document for each position in the position list
 * panel, building a file name per position and handing it to that position's view model command. A
 * name is the position name plus up to 30 characters of its description, with characters that are
 * illegal in Windows file names removed. Repeated names get a numbered suffix. When at least one
 * name was produced, Explorer opens with the first file selected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BRASAREX.WelmeRen.Common;
using DialogResult = System.Windows.Forms.DialogResult;

namespace BRASAREX.EmergencyPlan
{
    internal class DownloadAllReportsCommand : ShellCommandBase
    {
        /// <summary>
        /// Passed unchanged to every DownloadReportCommand call.
        /// </summary>
        private readonly bool _isOldFormat;
        public static readonly Guid IdValue = new Guid("5832103c-204c-422e-98d0-d5ed5b5075d6");
        public override Guid Id => IdValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Download all documents" : "Скачать документы для всех позиций";

        public override string CategoryName => IoC.Language.Text(CommonUITextModule.EmergencyPlanId);

        public DownloadAllReportsCommand(bool isOldFormat = false)
        {
            _isOldFormat = isOldFormat;
        }


        public override void Execute(object args)
        {
            // Matches \ / : * ? " < > |, which are stripped from both the name and the
            // description.
            var regex = new Regex("[\\\\/:*?\"<>|]");
            var vm = PositionListPanel.Default.ViewModel;
            if (vm == null) return;
            var folderBrowseerDialog = new FolderBrowserDialog();
            folderBrowseerDialog.Description = IoC.LanguageIsEnglish ? "Specify the directory for the saves of the documents." : "Укажите директорию, для сохранения документов.";
            if (folderBrowseerDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(folderBrowseerDialog.SelectedPath)) return;
            var dirFiles = new List<string>();
            var positionsDuplicate = 1;
            string path = null;
            foreach (var positionVm in vm.Positions.ToArray())
            {
                var position = positionVm.Position;
                var posName = regex.Replace(PositionProperties.Name(position), string.Empty);
                var posDiscript = regex.Replace(PositionProperties.Description(position), string.Empty);
                // A position whose name is empty after stripping gets no report and takes no
                // suffix number.
                if (string.IsNullOrEmpty(posName)) continue;
                // For example, the name P1 with the description "Fire\nzone" gives
                // <folder>\P1.Fire zone, and the same position with no description gives
                // <folder>\P1.
                position.EmergencyReportFileName = string.IsNullOrEmpty(posDiscript) ? folderBrowseerDialog.SelectedPath + "\\" + posName : folderBrowseerDialog.SelectedPath + "\\" + posName + "." + posDiscript.Replace("\n", " ").Replace("\r", " ").Substring(0, posDiscript.Length > 30 ? 30 : posDiscript.Length);
                var pathName = position.EmergencyReportFileName;
                // dirFiles holds base names without the extension, and the suffix counter is
                // shared by all repeats and only grows. Two positions named A, followed later by
                // two named B, give A.docx, A_1.docx, B.docx and B_2.docx.
                position.EmergencyReportFileName += dirFiles.Contains(pathName) ? $"_{positionsDuplicate++}.docx" : ".docx";
                dirFiles.Add(pathName);
                // Only the first full file name is kept, for the Explorer call at the end.
                if (path == null)
                {
                    path = position.EmergencyReportFileName;
                }

                positionVm.DownloadReportCommand.Execute(_isOldFormat);
            }

            base.Execute(args);
            if (string.IsNullOrEmpty(path)) return;
            var argument = "/select, \"" + path + "\"";
            // The /select switch makes Explorer open the folder with that file highlighted.
            Process.Start("explorer.exe", argument);

        }

        public override bool CanBeAutoRepeated => false;
    }
}
