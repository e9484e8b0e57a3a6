using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRASAREX
{
    /// <summary>
    /// Правило наличия сохраненных участков схемы
    /// </summary>
    class ViewFrameRule : IVerificationRule
    {
        /// <summary>
        ///  Является ли правило правилом из новой проверки
        /// </summary>
        public bool IsNewVerification => false;

        //Id проверки, так как правила имеет проверки их нужно различать
        public Guid RuleId => new Guid("f06ac757-c35b-4805-bd7c-4f12c535f1f7");

        //Тип правила: ошибка или подсказка
        public VerificationRuleTypes? RuleType => null;

        //Имя группы - объединяет правила по какому либо параметру
        public VerificationRuleGroups? RuleGroup => null;

        //Метод для проверки правила
        public IEnumerable<VerificationResult> Verify()
        {
            // Runs only when the returned sequence is enumerated, so the count reflects the scene
            // at that moment, not at the call to Verify.
            var frameCount = IoC.Scene.ViewFrames.Count();
            // Yields at most one warning. RuleGroup is null, so SchemaControlOptions never lists
            // this rule and the group check boxes never add or remove it.
            if (frameCount == 0)
                yield return new VerificationResult
                {
                    CanShowOnSchema = false,
                    Severity = ErrorSeverities.Warning,
                    ErrorMessage = IoC.LanguageIsEnglish ? "No saved schema areas" : "Ни одного сохраненного участка схемы"
                };
        }

        //Выполнить какой либо метод, если необходимо "переопределить" ошибку
        public void ExecuteCommand(object args = null)
        {
        }
    }
}
