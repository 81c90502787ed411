// Stand-in for the Visual Studio designer's API (Microsoft.Windows.Design.Metadata), which ships with Visual Studio only.
using System;
using System.Collections.Generic;

namespace Microsoft.Windows.Design.Metadata
{
    /// <summary>
    /// Implemented by the types that the designer calls to register design-time metadata.
    /// </summary>
    public interface IRegisterMetadata
    {
        void Register();
    }

    /// <summary>
    /// Design-time attributes, by the type they are given for.
    /// </summary>
    public sealed class AttributeTable
    {
        internal readonly Dictionary<Type, List<Attribute>> attributes;

        internal AttributeTable(Dictionary<Type, List<Attribute>> attributes)
        {
            this.attributes = attributes;
        }
    }

    /// <summary>
    /// Collects attributes for types and makes an <see cref="AttributeTable"/> of them.
    /// </summary>
    public class AttributeTableBuilder
    {
        private readonly Dictionary<Type, List<Attribute>> attributes = new Dictionary<Type, List<Attribute>>();

        public void AddCustomAttributes(Type type, params Attribute[] attributes)
        {
            List<Attribute> list;
            if (!this.attributes.TryGetValue(type, out list))
                this.attributes[type] = list = new List<Attribute>();
            list.AddRange(attributes);
        }

        public AttributeTable CreateTable()
        {
            Dictionary<Type, List<Attribute>> copy = new Dictionary<Type, List<Attribute>>();
            foreach (KeyValuePair<Type, List<Attribute>> pair in attributes)
                copy[pair.Key] = new List<Attribute>(pair.Value);
            return new AttributeTable(copy);
        }
    }

    /// <summary>
    /// Keeps the attribute tables that the designer reads.
    /// </summary>
    public static class MetadataStore
    {
        private static readonly List<AttributeTable> tables = new List<AttributeTable>();

        /// <summary>
        /// This stub only stores the table, and nothing reads it back; the real store hands its
        /// attributes to the designer.
        /// </summary>
        public static void AddAttributeTable(AttributeTable table)
        {
            tables.Add(table);
        }
    }
}
