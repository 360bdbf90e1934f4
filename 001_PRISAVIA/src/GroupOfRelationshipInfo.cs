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

        /// <summary>
        /// This model's property name to the related model's property name.
        /// </summary>
        public IDictionary<string, string> ForeignKeys { get; private set; }
    }
}
