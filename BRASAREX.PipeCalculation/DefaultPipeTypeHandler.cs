/*
 * Gives each new rib a default pipe template: IsApplicable accepts only IRib objects, and
 * SetDefaultProps stores the Id of the first template flagged IsDefault.
 */
namespace BRASAREX.PipeCalculation
{
    using System.Linq;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PipeProperties;

    /// <summary>
    /// Обработчик установки типа трубы по умолчанию для новых труб.
    /// </summary>
    class DefaultPipeTypeHandler : IDefaultPropsHandler
    {
        #region IDefaultPropsHandler impl.

        public bool IsApplicable(IVisualObject visualObject)
        {
            return visualObject is IRib;
        }

        public void SetDefaultProps(IVisualObject visualObject)
        {
            var rib = visualObject as IRib;
            if (rib == null)
                return;

            // If no template is flagged default, the rib is left unchanged; if several are
            // flagged, the first in the service's order wins.
            var defTpl = PipeTemplateService.Default.Templates.FirstOrDefault(t => t.IsDefault);
            if (defTpl == null)
                return;

            RibProperties.SetPipeTemplateId(rib, defTpl.Id);
        }

        #endregion
    }
}
