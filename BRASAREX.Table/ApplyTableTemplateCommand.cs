namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Применение шаблона (рамки, основной надписи, штампа, списка изменений) к таблице.
    /// </summary>
    internal class ApplyTableTemplateCommand : TableCommandBase
    {
        private readonly ITableTemplate _template;

        public ApplyTableTemplateCommand(INode table, ITableTemplate template)
            : base(table)
        {
            _template = template;
        }

        public override string DisplayName
        {
            get
            {
                return string.Format(
                    IoC.LanguageIsEnglish ? "Applying the table template ({0})" : "Применение шаблона таблицы ({0})",
                    _template.DisplayName);
            }
        }

        protected override void Apply()
        {
            _template.Apply(this.Table);
        }
    }
}
