/*
 * Holds the enums that classify columns, and the Mapper that pairs a model property with its
 * column settings, copied from its ColumnAttribute when the mapping is built.
 */
using System.Reflection;

namespace PRISAVIA
{
    public enum PersistenceParameterType
    {
        /// <summary>
        /// Field is the zero value, so a Column with no ParameterType is a plain field.
        /// </summary>
        Field,
        Key,
        IdentityKey
    }

    public enum DirectionParameter
    {
        Input,
        Output,
        InputOutput
    }

    public class Mapper
    {
        public Mapper(PropertyInfo property, ColumnAttribute column)
        {
            this.Property = property;
            this.ColumnName = column.Name;
            this.ParameterType = column.ParameterType;
            this.Direction = column.Direction;
        }

        public PropertyInfo Property { get; private set; }

        public string ColumnName { get; private set; }

        public PersistenceParameterType ParameterType { get; private set; }

        public DirectionParameter Direction { get; private set; }
    }
}
