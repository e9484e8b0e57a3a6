/*
 * Checks whether the scene holds any ribs and reports a simple error when it holds none, offering
 * to add a rib as the remedy. Verify yields one result only when Ribs() is empty, marked as not
 * showable on the schema. ExecuteCommand is the remedy linked to that result through Inspector.
 */
namespace BRASAREX.SchemaEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Проверка наличия выработок в схеме
    /// </summary>
    public class SchemeAvailabilityRule : IVerificationRule
    {
        #region Public Properties

        /// <summary>
        /// Принадлежит ли к новому стилю проверки
        /// </summary>
        public bool IsNewVerification
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Идентификатор проверки
        /// </summary>
        public System.Guid RuleId
        {
            get
            {
                // A new Guid is built from the same fixed string on every get, so callers must
                // compare RuleId by value, not by reference.
                return new System.Guid("3288699b-62e3-4c24-ad65-62584cbaaea2");
            }
        }
        /// <summary>
        /// Тип проверки
        /// </summary>
        public VerificationRuleTypes? RuleType
        {
            get
            {
                return VerificationRuleTypes.Dependence;
            }
        }
        /// <summary>
        /// Группа проверки
        /// </summary>
        public VerificationRuleGroups? RuleGroup
        {
            get
            {
                return VerificationRuleGroups.CommonSettings;
            }
        }
        #endregion

        #region IVerificationRule Members

        /// <summary>
        /// Выполнение проверки
        /// </summary>
        public IEnumerable<VerificationResult> Verify()
        {
            //создание результата проверки
            if (IoC.Scene.Ribs().ToList().Count == 0)
            {
                // Verify is an iterator, so the Ribs() check and the language choice happen only
                // when the results are enumerated, not when Verify is called; each enumeration
                // yields zero or one result.
                yield return new VerificationResult(null)
                {
                    Severity = ErrorSeverities.SimpleError,
                    ErrorMessage = IoC.LanguageIsEnglish ?
                        "The model does not contain workings" : "Модель не содержит выработок",
                    CommentMessage = IoC.LanguageIsEnglish ?
                        "For the calculations required to build a model" : "Для проведения расчетов требуется построить модель",
                    CanShowOnSchema = false,
                    Inspector = this
                };
            }
        }

        /// <summary>
        /// Исправление ошибки проверки
        /// </summary>
        public void ExecuteCommand(object args = null)
        {
            // The args parameter is ignored; the command always receives null.
            new AddRibShellCommand().Execute(null);
        }
        #endregion
    }
}
