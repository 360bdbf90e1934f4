/*
 * Describes one named relationship from a model type to a related type. MappingManager creates one
 * per distinct pair of related type and group name, and fills ForeignKeys as it meets each
 * foreign-key property.
 */
using System;
using System.Collections.Generic;

namespace PRISAVIA
{
    public class GroupOfRelationshipInfo
    {
        public GroupOfRelationshipInfo(Type modelType, Type relatedModelType, string groupName)
        {
            this.ModelType = modelType;
            this.RelatedModelType = relatedModelType;
            this.GroupName = groupName;
            this.ForeignKeys = new Dictionary<string, string>();
        }

        public Type ModelType { get; private set; }

        public Type RelatedModelType { get; private set; }

        public string GroupName { get; private set; }

        // This model's property name to the related property name.
        public IDictionary<string, string> ForeignKeys { get; private set; }
    }
}
