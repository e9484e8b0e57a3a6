using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.SchemeCheckup
{
	/// <summary>
	/// Base for checkup rules: finds its follow-on rules by type name and signals verification
	/// completion through a task.
	/// </summary>
	public abstract class Rule : NotifyObject, ICheckupRule, IVerificationRule
	{
		private TaskCompletionSource<bool> _ruleCompleteTask;
		private string _errorText;
		private string _tooltipText;
		private bool _isPending;
		private Guid _highlightMode;
		private string _parentRuleType;

		/// <summary>
		/// Правило являешься автоматом
		/// </summary>
		public bool IsAutoRule { get; protected set; }

		public abstract void SetupPendingErrorName();

		/// <summary>
		/// Сообщение об ошибке отображаемое в энергографе
		/// </summary>
		public string ErrorText
		{
			get => _errorText;
			protected set => SetProperty(ref _errorText, value);
		}

		/// <summary>
		/// Всплывающею подсказку для отображения нарушения
		/// </summary>
		public string TooltipText
		{
			get => _tooltipText;
			protected set => SetProperty(ref _tooltipText, value);
		}

		/// <summary>
		/// Нарушение в процессе исправления или вычисления
		/// </summary>
		public bool IsPending
		{
			get => _isPending;
			set => SetProperty(ref _isPending, value);
		}

		/// <summary>
		/// Тип подсвечиваемых объектов
		/// </summary>
		public Guid HighlightMode
		{
			get => _highlightMode;
			set => SetProperty(ref _highlightMode, value);
		}

		public CheckupType CheckupType { get; protected set; } = CheckupType.Empty;

		/// <summary>
		/// DI контейнер
		/// </summary>
		protected StandardKernel ServiceLocator { get; }
		/// <summary>
		/// Empty until Initialize fills it.
		/// </summary>
		public ICheckupRule[] FollowingRules { get; private set; } = new ICheckupRule[0];

		/// <summary>
		/// Команда для исправления нарушения
		/// </summary>
		public ICommand FixCommand { get; }

		public string ParentRuleType
		{
			// Lowercased so it can match the lowercased type name in Initialize.
			get => _parentRuleType?.ToLowerInvariant();
			protected set => _parentRuleType = value;
		}

		/// <summary>
		/// Конструктор экземпляра нарушения
		/// </summary>
		protected Rule()
		{
			ServiceLocator = IoC.Default;
			FixCommand = new RelayCommand(FixRule);
		}

		/// <summary>
		/// Инициализация правила
		/// </summary>
		public void Initialize()
		{
			// Initialize must run before VerifyAsync or VerificationCompleteAsync, which use this
			// task; calling it again replaces the task.
			_ruleCompleteTask = new TaskCompletionSource<bool>();

			// Following rules are the registered rules whose ParentRuleType equals this rule's
			// class name, case-insensitive.
			FollowingRules = ServiceLocator.GetAll<ICheckupRule>()
				.Where(r => string.Equals(r.ParentRuleType, GetType().Name.ToLowerInvariant(), StringComparison.InvariantCultureIgnoreCase)).ToArray();
		}

		/// <summary>
		/// Критерий разрешения нарушения, сигнарит о том что нарушение было разрешено
		/// </summary>
		/// <returns>
		/// задача, завершающаяся после выполнения верификации нарушения
		/// </returns>
		public Task<bool> VerificationCompleteAsync()
		{
			return _ruleCompleteTask.Task;
		}

		/// <summary>
		/// Исправление нарушения
		/// </summary>
		protected virtual void FixRule(object parameter) { }

		protected static void EnableDisplayPendentNodesMode()
		{
			var guid = new Guid("f4817527-3139-4602-bbb9-9c95e3aede3c");
			IoC.Scene.EnableDisplayMode(guid);
		}

		/// <summary>
		/// Выполнение верификации нарушения
		/// </summary>
		public virtual async Task<Verifications> VerifyAsync(CancellationToken token = default(CancellationToken))
		{
			Verifications verificationResult = null;

			try
			{
				// A pending rule is not checked and returns null, completing the task with false.
				if (!IsPending)
					verificationResult = await VerifyInternalAsync(token).ConfigureAwait(false);
			}
			finally
			{
				// TrySetResult makes later calls harmless; the task records only the first
				// verification.
				_ruleCompleteTask.TrySetResult(verificationResult != null);
			}

			return verificationResult;
		}

		protected abstract Task<Verifications> VerifyInternalAsync(CancellationToken token = default(CancellationToken));
	}
}
