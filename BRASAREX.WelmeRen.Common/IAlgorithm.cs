/*
 * Contract for an interactive scene tool: start, finish and cancel lifecycle with state flags and
 * a FinishedOrCancelled event, optional mouse-location correctors feeding CorrectedMouseLocation,
 * and handlers for mouse and keyboard input.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{
    public interface IAlgorithm
    {
        Guid Id { get; }

        bool ViewModesAreApplicable { get; }

        IEnumerable<IMouseLocationCorrector> MouseLocationCorrectors { get; }

        bool IsFinishedOrCancelled { get; }

        bool IsFinished { get; }

        bool IsStarted { get; }

        bool IsCancelled { get; }

        event EventHandler FinishedOrCancelled;

        void Start();

        void Cancel(IAlgorithm newAlgo = null);

        void Finish();

        void Finish(Point? location);

        Point CorrectedMouseLocation { get; }

        void OnMouseMove(AlgorithmMouseEventArgs e);

        void OnMouseDown(AlgorithmMouseEventArgs e);

        void OnMouseUp(AlgorithmMouseEventArgs e);

        /// <summary>
        /// Unlike the other input handlers, OnKeyDown returns a bool to its caller.
        /// </summary>
        bool OnKeyDown(AlgorithmKeyEventArgs e);

        void OnKeyUp(AlgorithmKeyEventArgs e);
    }
}
