/*
 * Declares the attributes that tag model classes and properties with their table, columns and
 * foreign keys; MappingManager reads them by reflection once per type and caches what it builds.
 */
using System;

namespace PRISAVIA
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        public ColumnAttribute(string name)
        {
            this.Name = name;
            // Direction defaults to InputOutput unless the attribute sets it, while ParameterType
            // stays at Field, the enum's zero value.
            this.Direction = DirectionParameter.InputOutput;
        }

        public string Name { get; private set; }

        public PersistenceParameterType ParameterType { get; set; }

        public DirectionParameter Direction { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one property point at several related models or groups.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ForeignKeyAttribute : Attribute
    {
        public ForeignKeyAttribute(Type relatedModelType, string relatedPropertyName, string groupName)
        {
            this.RelatedModelType = relatedModelType;
            this.RelatedPropertyName = relatedPropertyName;
            this.GroupName = groupName;
        }

        public Type RelatedModelType { get; private set; }

        public string RelatedPropertyName { get; private set; }

        public string GroupName { get; private set; }
    }
}
