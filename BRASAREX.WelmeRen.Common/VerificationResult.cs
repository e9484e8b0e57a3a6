using System.Collections.Generic;
namespace BRASAREX.WelmeRen.Common
{

    /// <summary> Результат проверки на соответствие правилам </summary>
    public class VerificationResult
    {
        /// <summary>
        /// Kept private so the only way to run it is ShowOnSchema, which guards against null.
        /// </summary>
        private System.Action _showAction;

        /// <summary> Критичность ошибки </summary>
        public ErrorSeverities Severity { get; set; }

        /// <summary> Сообщение о результате проверки </summary>
        public string ErrorMessage { get; set; } = "";

        /// <summary> Сообщение о результате проверки </summary>
        public string CommentMessage { get; set; } = "";

        /// <summary> Можно ли это показать на схеме? </summary>
        public bool CanShowOnSchema { get; set; }

        /// <summary> Показать о результате на схеме </summary>
        public void ShowOnSchema()
        {
            // Results built without a show action stay silent here, so calling this is harmless
            // even when CanShowOnSchema is false.
            if (_showAction == null)
            {
                return;
            }

            _showAction.Invoke();
        }

        /// <summary> Кто это проверял? </summary>
        public IVerificationRule Inspector { get; set; }

        /// <summary> Объекты по которым нашли ошибку </summary>
        public List<System.Guid> ErrorObjects { get; set; }

        /// <summary>
        /// The action is optional and is held privately; it cannot be set or replaced after
        /// construction, so pass it here when the result should be showable.
        /// </summary>
        public VerificationResult(System.Action showAction = null)
        {
            _showAction = showAction;
        }
    }

    /// <summary>
    /// Members carry no explicit values, so Error is 0 and is the default Severity of a new result.
    /// </summary>
    public enum ErrorSeverities
    {
        /// <summary> Класс ошибок </summary>
        Error,
        /// <summary> Класс предупреждений </summary>
        Warning,
        /// <summary> Класс пустых ошибок </summary>
        Empty,
        /// <summary> Сообщение </summary>
        Message
    }

    /// <summary>
    /// Members take implicit values starting at 0; inserting one in the middle renumbers those
    /// after it.
    /// </summary>
    public enum VerificationRuleGroups
    {
        /// <summary> Групповое правило проверки построения схемы </summary>
        SchemaBuilding,
        /// <summary> Групповое правило проверки на нормативные показатели </summary>
        Model,
        /// <summary> Групповое правило проверки на соответствие типов выработок </summary>
        TypesWorkings,
        /// <summary> Групповое правило проверки на аэромоделирование </summary>
        AirModeling,
        /// <summary> Правила второй очереди </summary>
        SecondPriority,
        /// <summary> Общие настройки схемы </summary>
        CommonSettings,
    }

    /// <summary> Типы правил проверки </summary>
    /// <remarks>Нумерация начинается с 0</remarks>
    public enum VerificationRuleTypes
    {

        /// <summary> 
        /// Доступность сети для построения 
        /// </summary>
        NetworkAvailability,

        /// <summary> 
        /// Соответствие типа выработки из справочника схемы в АМ
        /// </summary>
        DictionaryRibsType,

        /// <summary> 
        /// Все ветви на схеме имеют тип воздухораспределения
        /// </summary>
        NotSetRibsType,

        /// <summary> 
        /// Атмосфера всех ветвей имеет соединение с другими ветвями
        /// </summary>
        NotConnectionAtmosphere,

        /// <summary> 
        /// Наличие вентиляторов на схеме
        /// </summary>
        NoFanOnSchema,

        /// <summary>
        /// Проверяет сеть на связность
        /// </summary>
        NetworkConnectivity,

        /// <summary> Ошибка </summary>
        Error,
        /// <summary> Общее сообщение </summary>
        General,
        /// <summary> Предупреждение </summary>
        Warning,
        /// <summary> Комментарий </summary>
        Comment,
        /// <summary> Зависимость от другого правила </summary>
        Dependence,
        /// <summary> Проблема базы данных </summary>
        DatabaseProblem,
        /// <summary> Индивидуальный тип не задан </summary>
        IndividualTypeNotDefined,
        /// <summary> Неверное положение подсети подачи воздуха </summary>
        NotCorrectPositionOfVentSupplySubnet,

    }
}
