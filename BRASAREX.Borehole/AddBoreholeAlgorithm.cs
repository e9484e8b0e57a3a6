/*
 * Places a new borehole node in two clicks. Start adds the node supplied through NewNode to the
 * scene as a live preview. Mouse moves first drag its center and then set its pillar radius. Left
 * clicks move from locating to radius tuning and then finish. Cancel takes the preview back out of
 * the scene, and the _stage field alone selects which mouse handling applies.
 */
using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.Borehole
{
    internal class AddBoreholeAlgorithm: ActionAlgorithm, IAddNodeAlgorithm
    {
        #region IAlgorithm Members

        public override string Name
        {
            get { return IoC.LanguageIsEnglish ? "Adding Borehole" : "Добавление скважины"; }
        }

        public override Guid Id
        {
            get { return IdValue; }
        }

        #endregion

        public Guid IdValue = new Guid("1c14e079-7272-4538-9688-4f75c406211a");


        public override bool ViewModesAreApplicable
        {
            get { return true; }
        }

        #region IAlgorithmWithDynamicsPreview Members

        public override void Start()
        {
            // NewNode must be assigned before Start, because it becomes the previewed borehole
            // that the mouse handlers move and resize.
            _borehole = NewNode;
            IoC.Scene.AddVisualObject(_borehole);
            // Start resets the stage, so one instance can be reused for each new addition.
            _stage = Stages.FindingLocation;
            base.Start();
            if (IoC.StatusBar != null)
                IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Click at a place where the center of the borehole should be" :
                    "Щелкните в том месте, где нужно поместить центр скважины";
        }

        public override void OnMouseMove(AlgorithmMouseEventArgs e)
        {
            base.OnMouseMove(e);
            switch (_stage)
            {
                case Stages.FindingLocation:
                    _borehole.Location = CorrectedMouseLocation;
                    _borehole.Render();
                    break;
                case Stages.TuningRadius:
                    // The radius is the distance from the fixed center to the cursor. For example,
                    // a center at (100,100) and a cursor at (130,140) give 50 pixels, which pass
                    // through RoundPixelsToMms before being stored.
                    var radius = _borehole.Location.DistanceTo(CorrectedMouseLocation);
                    _borehole.SetPillarRadius(radius.RoundPixelsToMms());
                    _borehole.Render();
                    break;
            }
        }

        public override void OnMouseDown(AlgorithmMouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left press advances the stages; other buttons are ignored after the base
            // handling.
            if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                return;
            if (_stage == Stages.FindingLocation)
            {
                _stage = Stages.TuningRadius;
                if (IoC.StatusBar != null)
                    IoC.StatusBar.Message = IoC.LanguageIsEnglish ? "Double-click to finish setting the borehole radius" :
                        "Щелкните для задания радиуса целика скважины";
            }
            else
                Finish();
        }

        // Отменить создание скважины
        public override void Cancel(IAlgorithm newAlgo = null)
        {
            base.Cancel(newAlgo);
            // Removing the preview node means a cancelled addition leaves nothing behind in the
            // scene.
            IoC.Scene.RemoveVisualObject(_borehole);
        }
        #endregion

        #region Stages

        private enum Stages
        {
            FindingLocation,
            TuningRadius
        }

        #endregion

        #region Builder

        public INode NewNode { get; set; }

        #endregion

        #region Data

        // Стадия алгоритма
        private Stages _stage;
        // Скважина
        private INode _borehole;
        #endregion
    }
}
