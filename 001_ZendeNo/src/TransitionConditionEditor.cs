/*
 * Collection editor attached to StateRecord.TransitionConditions. EditValue passes straight to
 * CollectionEditor, so editing uses the framework's standard collection dialog.
 */
using System.ComponentModel.Design;

namespace ZendeNo
{
    public class TransitionConditionEditor : CollectionEditor
    {
        /// <summary>
        /// The type passed in is that of the collection being edited.
        /// </summary>
        public TransitionConditionEditor(System.Type type) : base(type) { }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }
    }
}
