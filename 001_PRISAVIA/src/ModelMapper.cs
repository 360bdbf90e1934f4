/*
 * Wraps one model Type and exposes its mapping metadata (mappers, keys, relationship groups, table
 * name) by passing that type to MappingManager. Only the type, its full name and the table name
 * are held; the table name is fetched on first use, while the other lists are requested anew on
 * each read. Instances order by type full name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PRISAVIA.Caching;

namespace PRISAVIA
{
    /// <summary>
    /// Ordering compares ModelTypeName under the current culture; both comparers assume the names
    /// are set, since a null name throws.
    /// </summary>
    public class ModelMapper : IComparer<ModelMapper>,IComparable<ModelMapper>
    {
        private string _tableName;
        private string _modelTypeName;
        private Type _modelType;

        public ModelMapper(Type modelType)
        {
            this._modelType = modelType;
            // A null modelType throws here on FullName, so a constructed instance always has its
            // type set.
            this._modelTypeName = modelType.FullName;
        }

        public string ModelTypeName { get { return this._modelTypeName; } }

        public Type ModelType { get { return this._modelType; } }

        public IList<Mapper> Mappers
        {
            get
            {
                // Not cached: every read of Mappers calls MappingManager again.
                return MappingManager.GetMappers(this.ModelType);
            }
        }

        public IList<Mapper> Keys
        {
            get
            {
                // Asks for both Key and IdentityKey mappers, passing null for directions.
                return this.FilterMappers(new PersistenceParameterType[] { PersistenceParameterType.Key, PersistenceParameterType.IdentityKey }, null);
            }
        }
        public IList<GroupOfRelationshipInfo> GroupsOfRelationship
        {
            get
            {
                return MappingManager.GetForeignKeyAttributes(this.ModelType);
            }
        }

        public string TableName
        {
            get 
            {
                // Only a non-empty name stays cached; a null or empty result is looked up again on
                // the next read.
                if (string.IsNullOrEmpty(this._tableName))
                {
                    this._tableName = MappingManager.GetTableName(this.ModelType);
                }
                return this._tableName;
            }
        }

        public IList<Mapper> FilterMappers(PersistenceParameterType[] typesParam, DirectionParameter[] directions, bool returnFirstFound)
        {
            return MappingManager.GetMappers(this.ModelType, typesParam, directions, returnFirstFound);
        }

        public IList<Mapper> FilterMappers(PersistenceParameterType[] typesParam, DirectionParameter[] directions)
        {
            return MappingManager.GetMappers(this.ModelType, typesParam, directions);
        }

        /// <summary>
        /// Uses only its arguments, never this instance, and orders exactly as CompareTo does.
        /// </summary>
        public int Compare(ModelMapper x, ModelMapper y)
        {
            return x.ModelTypeName.CompareTo(y.ModelTypeName);
        }

        #region IComparable<ModelMapper> Members

        public int CompareTo(ModelMapper other)
        {
            return this.ModelTypeName.CompareTo(other.ModelTypeName);
        }

        #endregion
    }
}
