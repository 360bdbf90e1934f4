/*
 * Defines two annotated models and prints what ModelMapper derives from each: the table, the
 * columns with their type and direction, the keys, the first Field column and the foreign-key
 * groups. It then sorts the mappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRISAVIA;

namespace Examples
{
    [Table("TEAM")]
    public class Team
    {
        /// <summary>
        /// An identity key marked Output; Team has no Field column.
        /// </summary>
        [Column("TEAM_ID", ParameterType = PersistenceParameterType.IdentityKey, Direction = DirectionParameter.Output)]
        public int Id { get; set; }
    }

    [Table("PLAYER")]
    public class Player
    {
        /// <summary>
        /// A Key whose Direction stays at the InputOutput default.
        /// </summary>
        [Column("PLAYER_ID", ParameterType = PersistenceParameterType.Key)]
        public int Id { get; set; }

        /// <summary>
        /// With no ParameterType this is a Field column, and the foreign key puts TeamId into group
        /// PlayerTeam, mapped to Team.Id.
        /// </summary>
        [Column("TEAM_ID")]
        [ForeignKey(typeof(Team), "Id", "PlayerTeam")]
        public int TeamId { get; set; }
    }

    public static class PrisaviaExample
    {
        public static void Run()
        {
            var mappers = new List<ModelMapper> { new ModelMapper(typeof(Team)), new ModelMapper(typeof(Player)) };
            foreach (var mapper in mappers)
            {
                Console.WriteLine($"{mapper.ModelTypeName} -> table {mapper.TableName}");
                Console.WriteLine("  columns: " + string.Join(", ", mapper.Mappers.Select(m => $"{m.Property.Name}={m.ColumnName} ({m.ParameterType}, {m.Direction})")));
                Console.WriteLine("  keys: " + string.Join(", ", mapper.Keys.Select(m => m.ColumnName)));
                Console.WriteLine("  first field: " + string.Join(", ", mapper.FilterMappers(new[] { PersistenceParameterType.Field }, null, true).Select(m => m.ColumnName)));
                foreach (var group in mapper.GroupsOfRelationship)
                {
                    Console.WriteLine($"  group {group.GroupName} -> {group.RelatedModelType.Name}: " + string.Join(", ", group.ForeignKeys.Select(k => k.Key + "=" + k.Value)));
                }
            }
            // This picks List.Sort's IComparer overload, so Team's mapper, the first in the list,
            // acts as the comparer for all of them.
            mappers.Sort(mappers[0]);
            Console.WriteLine("sorted: " + string.Join(", ", mappers.Select(m => m.ModelTypeName)));
        }
    }
}
