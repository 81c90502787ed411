using Microsoft.Windows.Design;
using Microsoft.Windows.Design.Metadata;

namespace Metadata
{
    /// <summary>
    /// Registers design-time metadata for the wizard controls.
    /// </summary>
    internal class MetadataRegistrar : IRegisterMetadata
    {
        /// <summary>
        /// Makes the wizard control visible in the toolbox.
        /// </summary>
        public void Register()
        {
            // Marks Wizard as browsable so the designer lists it in the toolbox. No other
            // attributes are added.
            AttributeTableBuilder builder = new AttributeTableBuilder();
            builder.AddCustomAttributes(typeof (VELDATIX.Wizard.Wizard), new ToolboxBrowsableAttribute(true));
            MetadataStore.AddAttributeTable(builder.CreateTable());
        }
    }
}
