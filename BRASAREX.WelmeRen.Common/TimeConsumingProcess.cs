/*
 * Runs an action while a control thread waits OperationWaitingTime milliseconds and, if the action
 * is still running, shows an OperationWaitingForm through the dispatcher and polls every
 * StatusUpdateTimeDelta milliseconds until the action finishes, the form reports cancellation, or
 * AbortOperation is called, then hides the form. ExecuteOnUIThread runs the action on the caller's
 * thread without cancel; ExecuteOnSeparateThread runs it on a background thread and waits. The
 * threads communicate only through the instance's flags.
 */
using System;
using System.Threading;
using System.Windows;

namespace BRASAREX.WelmeRen.Common
{    
    public class TimeConsumingProcess
    {
        public const int DefaultOperationWaitingTime = 1000;
        public const int StatusUpdateTimeDelta = 500;

        public string OperationName
        {
            get
            {
                return _operationName;
            }
            set
            {
                // OperationWaitingForm throws on a null name, so null assignments are dropped.
                if (value == null)
                {
                    return;
                }                
                _operationName = value;
            }
        }

        private string _operationName = "Ожидание завершения операции";
        private int _operationWaitingTime = DefaultOperationWaitingTime;
        
        public void AbortOperation()
        {
            _isAborted = true;
        }

        public int OperationWaitingTime
        {
            get
            {
                return _operationWaitingTime;
            }
            set
            {
                // Negative values keep the previous delay; zero shows the form as soon as the
                // control thread sees the action unfinished.
                if (value < 0)
                {
                    return;
                }
                _operationWaitingTime = value;
            }
        }        

        public void ExecuteOnUIThread(Action mainOperation, Window owner = null)
        {
            if (mainOperation == null)
            {
                throw new System.ArgumentNullException(nameof(mainOperation));
            }

            _operationIsFinished = false;

            _controlThread = new Thread(() => CheckOperationStatus(allowOperationCancel: false, owner: owner));
            _controlThread.Start();

            // Runs synchronously; DoOperation setting _operationIsFinished is what ends the
            // control thread's polling.
            DoOperation(mainOperation);
        }								

		public bool ExecuteOnSeparateThread(Action mainOperation, bool allowOperationCancel, Window owner = null)
		{
			if (mainOperation == null)
			{
				throw new System.ArgumentNullException(nameof(mainOperation));
			}

			_operationIsFinished = false;

			_controlThread = new Thread(() => CheckOperationStatus(allowOperationCancel, owner));
			_controlThread.Start();

			// A cancelled operation runs out in the background and its result is dropped (Thread.Abort
			// throws on this runtime).
			_operationThread = new Thread(() => DoOperation(mainOperation)) { IsBackground = true };
			_operationThread.Start();

			// Calls UIHelpers.UpdateUI between half-second sleeps. Returns true only if the action
			// finished and the form did not report cancellation; with defaults, a 3 s action shows
			// the form at about 1 s and this loop exits within 500 ms after it ends.
			while (!_operationIsFinished && !_operationIsCancelled)
			{
				Thread.Sleep(StatusUpdateTimeDelta);
				UIHelpers.UpdateUI();
			}

			return _operationIsFinished && !_operationIsCancelled;
		}
		
		private void DoOperation(Action operation)
        {
			try
			{
				operation.Invoke();
			}
			finally
			{
				// Set in finally so an exception from the action still ends both polling loops.
				_operationIsFinished = true;
			}
		}

		private void DoActionOnUIThread(Action action)
		{
			if (Application.Current == null)
			{
				return;
			}
			Application.Current.Dispatcher.BeginInvoke(action);
		}

		private void CheckOperationStatus(bool allowOperationCancel, Window owner)
		{
			// Actions finishing within this delay never show the form.
			Thread.Sleep(OperationWaitingTime);

			if (_operationIsFinished)
            {
				return;
            }

			OperationWaitingForm waitingForm = null;

			DoActionOnUIThread(() =>
			{
				waitingForm = new OperationWaitingForm(OperationName)
				{
					CancelButtonIsVisible = allowOperationCancel,
					Owner = owner,
					Title = OperationName
				};

				if (owner != null)
				{
					waitingForm.WindowStartupLocation = WindowStartupLocation.CenterOwner;
					waitingForm.ShowInTaskbar = false;
				}
				else
				{
					waitingForm.WindowStartupLocation = WindowStartupLocation.CenterScreen;
					waitingForm.ShowInTaskbar = true;
				}

				waitingForm.Show();
			});

			// _operationIsCancelled is written only here, copied from the form's flag via Default,
			// and read by ExecuteOnSeparateThread's loop.
			while (!_operationIsFinished && !_operationIsCancelled && !_isAborted)
			{
				Thread.Sleep(StatusUpdateTimeDelta);

				if (OperationWaitingForm.Default != null)
                {
					_operationIsCancelled = OperationWaitingForm.Default.OperationWasCancelled;
				}

			}

			// waitingForm is assigned inside the earlier queued delegate, so this hide is queued
			// behind the show on the same dispatcher.
			DoActionOnUIThread(() => waitingForm.Hide());
		}

		private Thread _controlThread;
		private Thread _operationThread;
		private bool _operationIsFinished;
		private bool _operationIsCancelled;
		private bool _isAborted;
	}
}
