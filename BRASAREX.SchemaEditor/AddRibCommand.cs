/*
 * Records an already created rib in every current mine section as soon as the command is
 * constructed and marks the command as executed. Its execute step only reports success. Undoing
 * the command removes the rib's visual object from the scene.
 */
namespace BRASAREX.SchemaEditor
{
    using System;
    using JetBrains.Annotations;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ??????? ? ?????????? ????? ????????.
    /// </summary>
    internal class AddRibCommand :
        SceneCommandBase
    {
        /// <summary>
        /// ??????? ????? ????????.
        /// </summary>
        private IRib _rib;

        /// <summary>
        /// ???????????? ????? <see cref="AddRibCommand"/>.
        /// </summary>
        /// <param name="rib">?????, ??????? ?????? ?????????, ?? ????????? ??????? ? ??????.</param>
        public AddRibCommand([NotNull] IRib rib)
        {
            // Null is rejected before any section is touched.
            _rib = rib ?? throw new ArgumentNullException(nameof(rib));

            // ??????? ???? ????????
            foreach (var section in IoC.Scene.CurrentMineSections.Values)
            {
                section.AddRib(_rib.Id);
            }

            // The flag is set here because the work is done in the constructor; ExecuteInternal
            // adds nothing to it.
            IsExecuted = true;
        }

        /// <inheritdoc />
        public override string DisplayName => IoC.LanguageIsEnglish ? "Adding a new airway" : "Добавление новой выработки";

        /// <inheritdoc />
        protected override bool ExecuteInternal()
        {
            return true;
        }

        /// <inheritdoc />
        protected override void UndoInternal()
        {
            DeleteCommand.DeleteVisualObject(_rib);
        }
    }
}
