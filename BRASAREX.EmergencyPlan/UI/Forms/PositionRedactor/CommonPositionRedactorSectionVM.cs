/*
 * View model for the description and accident additional-info texts of one position node.
 * Initialize must run first: it stores the node and loads both texts, and Save later trims them
 * and writes them back, then raises a shell event. Every assignment to Description raises another
 * shell event, whether it comes from the view, from Initialize or from the generate command. The
 * generate command appends an accident-type label and a comma-separated list of rib names to the
 * current description.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using Ninject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
  public class CommonPositionRedactorSectionVM : ViewModelBase
  {
    public static readonly Guid ChangePositionDescriptionEventId = new Guid("7101e38f-2bf1-4218-9fc0-ae0c144a03ea");
    private static readonly Guid ChangePositionEventId = new Guid("d7193ddb-8cff-412c-8b74-e062f07f7c83");
    private ICommand _generatePositionNameCommand;
    /// <summary>
    /// Static, so one value is shared by every instance, and Initialize on any instance replaces
    /// the description that all the others read.
    /// </summary>
    private static string _description;
    private string _additionalInfo;
    private INode _currentPosition;

    /// <summary>
    /// Created on first access, and the same command instance is returned afterwards.
    /// </summary>
    public ICommand GeneratePositionNameCommand => _generatePositionNameCommand ?? (_generatePositionNameCommand = new RelayCommand(_ => GeneratePositionName()));

    public string Description
    {
      get => _description;
      set
      {
        _description = value;
        RaisePropertyChanged("Description");
        IoC.Shell.RaiseShellEvent(CommonPositionRedactorSectionVM.ChangePositionDescriptionEventId);
      }
    }

    public string AdditionalInfo
    {
      get => _additionalInfo;
      set
      {
        _additionalInfo = value;
        RaisePropertyChanged("AdditionalInfo");
      }
    }

    public void Initialize(INode currentPosition)
    {
      _currentPosition = currentPosition;
      // Goes through the property, so loading a position already raises the description-change
      // shell event.
      Description = PositionProperties.Description(currentPosition);
      AdditionalInfo = PositionProperties.AccidentAdditionalInfo(currentPosition);
    }

    public void Save()
    {
      // Throws if Initialize has not set the text. The start loses only spaces, while the end
      // loses spaces, '\r' and '\n', so "  Pump\r\n" is saved as "Pump" and leading tabs or
      // newlines are kept.
      string description = Description.TrimStart(new char[1]
      {
        ' '
      }).TrimEnd('\n', '\r', ' ');
      string additionalInfo = AdditionalInfo.TrimStart(new char[1]
      {
        ' '
      }).TrimEnd('\n', '\r', ' ');
      PositionProperties.SetDescription(_currentPosition, description);
      PositionProperties.SetAccidentAdditionalInfo(_currentPosition, additionalInfo);
      IoC.Shell.RaiseShellEvent(CommonPositionRedactorSectionVM.ChangePositionEventId);
    }

    /// <summary>
    /// Always true, so this section never blocks anything.
    /// </summary>
    public bool IsValidate() => true;

    private void GeneratePositionName()
    {
      string description = Description;
      string accidentTypeText;
      // Fire and Flood get their own labels, and every other accident type gets the generic label.
      switch (PositionProperties.AccidentType(_currentPosition))
      {
        case AccidentTypes.Fire:
          accidentTypeText = IoC.Language.Text(CommonPositionRedactorSectionText.FireAccidentTypeId);
          break;
        case AccidentTypes.Flood:
          accidentTypeText = IoC.Language.Text(CommonPositionRedactorSectionText.FloodAccidentTypeId);
          break;
        default:
          accidentTypeText = IoC.Language.Text(CommonPositionRedactorSectionText.OtherAccidentTypeId);
          break;
      }
      bool isForAllRibs = PositionProperties.IsForAllRibs(_currentPosition);
      // Kept only when the position covers all ribs; otherwise it is replaced by the joined rib
      // names.
      string locationText = IoC.Language.Text(CommonPositionRedactorSectionText.WholeTheMineId);
      if (!isForAllRibs)
      {
        // Links whose rib is not found in the scene are dropped. The rest are sorted by the
        // distance from the rib's start node to the position, nearest first.
        var list = PositionProperties.Ribs(_currentPosition).Select(l => new { Link = l, Rib = IoC.Scene.Rib(l.RibId) }).Where(l => l.Rib != null).OrderBy(l => l.Rib.FromNode.Location.DistanceTo(_currentPosition.Location)).ToList();
        List<IRib> ribs = list.Select(s => s.Rib).ToList<IRib>();
        SmartCollection<RibPositionRelationVM> positionLocationRelations = new SmartCollection<RibPositionRelationVM>();
        // Links with a position colour are added before the others, and each group keeps its
        // distance order.
        foreach (var a in list.Where(l => l.Link.HasPositionColor))
          positionLocationRelations.Add(new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, a.Rib, _currentPosition, a.Link)
          {
            PositionRibs = ribs
          });
        foreach (var a in list.Where(l => !l.Link.HasPositionColor))
          positionLocationRelations.Add(new PositionLocationRelationVM(RibPositionRelationVM.Modes.Ribs, a.Rib, _currentPosition, a.Link)
          {
            PositionRibs = ribs
          });
        // Only relations whose PositionNumber equals the untrimmed position name are kept. Rib
        // names are then trimmed, blanks are dropped and duplicates are removed, so " A ", "B",
        // "A" gives "A, B".
        IEnumerable<string> source = positionLocationRelations.Where<RibPositionRelationVM>(w =>
        {
          // With a blank position name nothing matches, so locationText is empty and the text
          // ends with ":\n".
          if (!string.IsNullOrEmpty(PositionProperties.Name(_currentPosition).Trim()))
            return w.PositionNumber.Equals(PositionProperties.Name(_currentPosition));
          return false;
        }).Select<RibPositionRelationVM, string>(s => s.Rib.Name.Trim()).Where<string>(c => !string.IsNullOrEmpty(c)).Distinct<string>();
        locationText = string.Join<string>(", ", source);
      }
      string separator = "";
      if (!string.IsNullOrEmpty(description))
        separator = "\n";
      // For example, "Pump room" with Fire and ribs "A, B" becomes "Pump room\n<fire label>:\nA,
      // B". An empty description gets no leading newline. The result is not persisted until Save.
      Description = description + separator + accidentTypeText + ":\n" + locationText;
    }
  }
}
