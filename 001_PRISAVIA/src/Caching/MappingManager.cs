/*
 * Builds the column mappers and foreign-key groups for each model type from the type's attributes,
 * and caches them for the life of the process. Every public method goes through GetMapping, so the
 * first call for a type pays the reflection cost and later calls reuse the same read-only lists.
 * The filtering overload walks the cached mappers and keeps those whose parameter type and
 * direction appear in the given arrays.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace PRISAVIA.Caching
{
    public static class MappingManager
    {
        /// <summary>
        /// Keyed by model type; entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, TypeMapping> _mappings = new ConcurrentDictionary<Type, TypeMapping>();

        public static string GetTableName(Type type)
        {
            return GetMapping(type).TableName;
        }

        public static IList<Mapper> GetMappers(Type type)
        {
            return GetMapping(type).Mappers;
        }

        public static IList<Mapper> GetMappers(Type type, PersistenceParameterType[] types, DirectionParameter[] directions)
        {
            return GetMappers(type, types, directions, false);
        }

        public static IList<Mapper> GetMappers(Type type, PersistenceParameterType[] types, DirectionParameter[] directions, bool returnFirstFound)
        {
            var result = new List<Mapper>();
            foreach (var mapper in GetMappers(type))
            {
                // A null array matches everything, so GetMappers(type, null, null) returns every
                // mapper, while an empty array matches nothing. For example, types {Key,
                // IdentityKey} on Player keeps only PLAYER_ID.
                if ((types == null || Array.IndexOf(types, mapper.ParameterType) >= 0)
                    && (directions == null || Array.IndexOf(directions, mapper.Direction) >= 0))
                {
                    result.Add(mapper);
                    // With returnFirstFound set, the list holds at most one mapper: the first
                    // match in cached order.
                    if (returnFirstFound)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        public static IList<GroupOfRelationshipInfo> GetForeignKeyAttributes(Type type)
        {
            return GetMapping(type).Groups;
        }

        private static TypeMapping GetMapping(Type type)
        {
            // When several threads make the first call at once, the factory may run more than
            // once, but only one TypeMapping is stored and handed to all callers.
            return _mappings.GetOrAdd(type, t => new TypeMapping(t));
        }

        private class TypeMapping
        {
            public TypeMapping(Type type)
            {
                var mappers = new List<Mapper>();
                var groups = new List<GroupOfRelationshipInfo>();
                this.TableName = type.GetCustomAttribute<TableAttribute>()?.Name;
                foreach (var property in type.GetProperties())
                {
                    var column = property.GetCustomAttribute<ColumnAttribute>();
                    if (column != null)
                    {
                        mappers.Add(new Mapper(property, column));
                    }
                    foreach (var foreignKey in property.GetCustomAttributes<ForeignKeyAttribute>())
                    {
                        // Foreign keys that share both the related type and the group name land in
                        // one group, so a composite key spans several properties.
                        var group = groups.Find(g => g.RelatedModelType == foreignKey.RelatedModelType && g.GroupName == foreignKey.GroupName);
                        if (group == null)
                        {
                            group = new GroupOfRelationshipInfo(type, foreignKey.RelatedModelType, foreignKey.GroupName);
                            groups.Add(group);
                        }
                        group.ForeignKeys[property.Name] = foreignKey.RelatedPropertyName;
                    }
                }
                // The read-only wrappers keep callers from changing the shared cached lists.
                this.Mappers = mappers.AsReadOnly();
                this.Groups = groups.AsReadOnly();
            }

            public string TableName { get; private set; }

            public IList<Mapper> Mappers { get; private set; }

            public IList<GroupOfRelationshipInfo> Groups { get; private set; }
        }
    }
}
