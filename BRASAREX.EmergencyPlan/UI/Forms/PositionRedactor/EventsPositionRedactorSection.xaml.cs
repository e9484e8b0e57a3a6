/*
 * Provides the events section of the position editor as a WPF user control that the editor drives
 * through IPositionRedactorSection. Initialize, Save and IsValidate all forward to the
 * EventsPositionRedactorSectionVM that the constructor sets as DataContext, so Initialize must run
 * before there is anything to save or validate. The control also widens the third column of its
 * events ListView when it loads and each time the shell raises the editor's resize event. A
 * companion text module maps each text identifier used by the section to Russian or English
 * wording, chosen by the requested language.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan.UI.Forms.PositionRedactor
{
    /// <summary>
    /// Interaction logic for EventsPositionRedactorSection.xaml
    /// </summary>
    internal partial class EventsPositionRedactorSection : UserControl, IPositionRedactorSection
    {
        #region Fields

        /// <summary>
        /// Identifier of current control.
        /// </summary>
        public static readonly Guid IdValue = new Guid("aeb89d59-477c-4954-be2e-f691afb435e4");

        #endregion
        #region Properties

        /// <summary>
        /// Identifier.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// View-Model.
        /// </summary>
        private EventsPositionRedactorSectionVM ViewModel
        {
            // The getter reads through 'as'. If DataContext is replaced by anything other than the
            // section view model, this returns null, and Initialize, Save and IsValidate then
            // throw NullReferenceException.
            get { return DataContext as EventsPositionRedactorSectionVM; }
            set { DataContext = value; }
        }
        /// <summary>
        /// Section name.
        /// </summary>
        public string DisplayName => IoC.Language.Text(EventsPositionRedactorSectionText.TitleId);
        /// <summary>
        /// Section order index.
        /// </summary>
        public double OrderIndex => 1f;
        /// <summary>
        /// UI control that represents section.
        /// </summary>
        public FrameworkElement UI => this;

        #endregion
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="EventsPositionRedactorSection"/> class.
        /// </summary>
        public EventsPositionRedactorSection()
        {
            // Builds the XAML tree, including the _eventsListView field that ResizeListView reads.
            InitializeComponent();

            // Setting DataContext gives the XAML bindings their source. Initialize later fills
            // this same instance, so replacing it afterwards would lose the loaded events.
            ViewModel = new EventsPositionRedactorSectionVM();

            // The handler reacts only to the editor's resize event id and ignores every other
            // shell event.
            IoC.Shell.OnShellEvent += (sender, e) =>
            {
                if (e.EventId == PositionRedactorForm.ResizePositionRedactorId)
                {
                    ResizeListView();
                }
            };
        }

        #endregion
        #region Methods

        /// <summary>
        /// Initializes Section.
        /// </summary>
        /// <param name="position">Selected position to redact.</param>
        /// <param name="parentVM">Parent VM.</param>
        public void Initialize(INode position, PositionRedactorFormVM parentVM)
        {
            // The view model clears and reloads its rows from the position, so calling this again
            // discards unsaved edits.
            ViewModel.Initialize(position, parentVM);
        }
        /// <summary>
        /// Saves information.
        /// </summary>
        public void Save()
        {
            // Writes the rows back onto the position given to Initialize. If Initialize has not
            // run, the view model's position is still null and this throws NullReferenceException.
            ViewModel.Save();
        }
        /// <summary>
        /// Checks if section is valid to saving.
        /// </summary>
        public bool IsValidate()
        {
            return ViewModel.IsValidate();
        }
        /// <summary>
        /// Handles person preview key down.
        /// </summary>
        private void OnPersonsPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking every preview key press as handled keeps it from reaching the attached
            // element's ordinary KeyDown handlers.
            e.Handled = true;
        }

        /// <summary>
        /// Handling resize ListView.
        /// </summary>
        private void OnLoadedEvents(object sender, RoutedEventArgs e)
        {
            // Sizing waits for Loaded because ActualWidth is 0 before layout. At that width the
            // column would just receive the 200 minimum.
            ResizeListView();
        }

        /// <summary>
        /// Handling resize ListView.
        /// </summary>
        private void ResizeListView()
        {
            var listView = _eventsListView;
            // Does nothing when the list is absent or its View is not a GridView.
            if (listView?.View is GridView gridView)
            {
                // Needs at least three columns, because Columns[2] throws
                // ArgumentOutOfRangeException otherwise.
                var column = gridView.Columns[2];
                if (column != null)
                {
                    // Sums the widths of every column except index 2 and adds a 40-unit allowance.
                    // For example, other columns 100 and 150 wide give 40 + 250 = 290.
                    double otherColumnsWidth = 40 + gridView.Columns.Where((_, i) => i != 2).Sum(t => t.Width);
                    double viewWidth = listView.ActualWidth - otherColumnsWidth;
                    // With ActualWidth 800 and 290 taken by the rest, the third column becomes
                    // 510. With ActualWidth 300 the difference is 10, which is raised to the 200
                    // minimum.
                    column.Width = Math.Max(viewWidth, 200);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Supplies the section's localized strings. Each identifier below is yielded once by TextIds
    /// and has one branch in Text, so adding a string means adding the Guid field, its yield and
    /// its branch together.
    /// </summary>
    internal class EventsPositionRedactorSectionText : IUITextModule
        {
            #region Fields

            /// <summary>
            /// Identifiers.
            /// </summary>
            public static readonly Guid TitleId = new Guid("46191d58-0ef9-4dc0-92d8-4a53b9c79c7c");
            public static readonly Guid DeleteId = new Guid("f70160af-aeee-4ddd-bb4a-2236ec271eb0");
            public static readonly Guid SearchId = new Guid("64ebbd7f-f135-4f00-8e15-0a5a7e5527fc");
            public static readonly Guid EventNumberId = new Guid("b5a40d1b-acda-4ae0-ae96-fb410156e5dc");
            public static readonly Guid EventCommentId = new Guid("06180982-a1ad-4d09-bae8-1c7a47230860");
            public static readonly Guid EventCommentWatermarkId = new Guid("07267e54-dead-468a-a6df-d41639745bd5");
            public static readonly Guid PhoneBookId = new Guid("65295a82-9a4b-41de-b10e-db89373eabe0");
            public static readonly Guid ResponsiblePersonsAndExecutorsId = new Guid("fdc7c8ac-792d-4ddc-bc50-5297bc9b6651");
            public static readonly Guid ExecutorsId = new Guid("fb439dec-6034-4d9a-a264-522a4e54defc");
            public static readonly Guid SensorId = new Guid("a82a0d29-ba2d-4933-b82b-d0a69263fcbe");
            public static readonly Guid ResponsiblePersonsId = new Guid("ff8b1131-ecba-4212-a3e4-121bd02cb628");
            public static readonly Guid EventPhoneId = new Guid("5502ce9a-7c45-4004-9511-5281ab51de3d");
            public static readonly Guid NameIsMandatoryId = new Guid("636e6d6d-869a-4b25-b3b8-20aafc86a4e3");
            public static readonly Guid ExecutorIsMandatoryId = new Guid("525ba57f-b598-41df-b8ff-223eae9caf9f");
            public static readonly Guid ResponsiblePersonIsMandatoryId = new Guid("dab6d92e-1253-4ea3-b7ae-1d957746d90c");
            public static readonly Guid ConfirmationDeleteId = new Guid("d09da98d-d685-45fd-853a-0d1052c5a612");
            public static readonly Guid SensorsId = new Guid("e5639485-c35c-46cb-a872-eeed9a1a28bd");
            public static readonly Guid DefaultPhoneId = new Guid("e234e6be-89ae-4726-8b27-5cfa8fd4324c");

            public static readonly Guid DefaultSensorConfirmationId = new Guid("fabe4013-c0b7-4246-86c3-d8ce520f3466");

            public static readonly Guid NoAcceptSensorConfirmationId = new Guid("0e0db7bb-df15-4c6d-99e6-b988ea3911c9");


        #endregion

            #region Properties

            /// <summary>
            /// Text identifiers that are presented in current text module.
            /// </summary>
            public System.Collections.Generic.IEnumerable<Guid> TextIds
            {
                // This iterator yields the 20 identifiers lazily, in the order listed, each time
                // the sequence is enumerated; no list is stored.
                get
                {
                    yield return TitleId;
                    yield return DeleteId;
                    yield return SearchId;
                    yield return EventNumberId;
                    yield return EventCommentId;
                    yield return EventCommentWatermarkId;
                    yield return PhoneBookId;
                    yield return ResponsiblePersonsAndExecutorsId;
                    yield return ExecutorsId;
                    yield return SensorId;
                    yield return ResponsiblePersonsId;
                    yield return EventPhoneId;
                    yield return NameIsMandatoryId;
                    yield return ExecutorIsMandatoryId;
                    yield return ResponsiblePersonIsMandatoryId;
                    yield return ConfirmationDeleteId;
                    yield return SensorsId;
                    yield return DefaultPhoneId;
                    yield return DefaultSensorConfirmationId;
                    yield return NoAcceptSensorConfirmationId;
                }
            }

            #endregion
            #region Methods

            /// <summary>
            /// Returns text specified by text identifier and language identifier.
            /// </summary>
            /// <param name="textId">Text identifier.</param>
            /// <param name="languageId">Language identifier.</param>
            public string Text(Guid textId, Guid languageId)
            {
                // Only the English UI language id selects English. Every other id, including an
                // unknown one, gets the Russian text.
                bool isEngUiLanguageId = languageId == EnglishUILanguage.IdValue;

                // Checks run top to bottom and return at the first match. DeleteId and
                // ConfirmationDeleteId produce the same wording; the view model's RemoveEvent
                // appends the quoted event comment and '?' to the latter.
                if (textId == TitleId)
                    return !isEngUiLanguageId ? "Мероприятия" : "Events";
                if (textId == DeleteId)
                    return !isEngUiLanguageId ? "Удалить мероприятие" : "Delete event";
                if (textId == SearchId)
                    return !isEngUiLanguageId ? "Поиск..." : "Search...";
                if (textId == EventNumberId)
                    return !isEngUiLanguageId ? "Номер" : "Number";
                if (textId == EventCommentId)
                    return !isEngUiLanguageId ? "Название мероприятия" : "Event comment";
                if (textId == EventCommentWatermarkId)
                    return !isEngUiLanguageId ? "Укажите название" : "Enter event comment";
                if (textId == PhoneBookId)
                    return !isEngUiLanguageId ? "Телефонная книга" : "Phone book";
                if (textId == ResponsiblePersonsAndExecutorsId)
                    return !isEngUiLanguageId ? "Ответственные и исполнители" : "Responsible persons and executors";
                if (textId == ExecutorsId)
                    return !isEngUiLanguageId ? "Исполнители" : "Executors";
                if (textId == SensorId)
                    return !isEngUiLanguageId ? "Подтверждение" : "Confirmation";
                if (textId == ResponsiblePersonsId)
                    return !isEngUiLanguageId ? "Ответственные" : "Responsible persons";
                if (textId == EventPhoneId)
                    return !isEngUiLanguageId ? "Телефон мероприятия" : "Event phone";
                if (textId == NameIsMandatoryId)
                    return !isEngUiLanguageId ? "Название не может быть пустым значением." : "Comment can't be empty.";
                if (textId == ExecutorIsMandatoryId)
                    return !isEngUiLanguageId ? "Не выбран исполнитель." : "Executor not selected.";
                if (textId == ResponsiblePersonIsMandatoryId)
                    return !isEngUiLanguageId ? "Не выбран ответственный." : "Responsible person not selected.";
                if (textId == ConfirmationDeleteId)
                    return !isEngUiLanguageId ? "Удалить мероприятие" : "Delete event";
                if (textId == SensorsId)
                    return !isEngUiLanguageId ? "Датчики" : "Sensors";
                if (textId == DefaultPhoneId)
                    return !isEngUiLanguageId ? "Не задано" : "Not set";
                if (textId == DefaultSensorConfirmationId)
                    return !isEngUiLanguageId ? "Ручное подтверждение" : "Hand confirmation";
                if (textId == NoAcceptSensorConfirmationId)
                    return !isEngUiLanguageId ? "Без подтверждения" : "Without confirmation";

                // An identifier with no branch here yields an empty string rather than an
                // exception.
                return "";
            }

            #endregion
    }
}
