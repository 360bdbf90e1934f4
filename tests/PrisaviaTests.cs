/*
 * Checks ModelMapper against two annotated models. Order has a Table name, Column attributes
 * carrying key types and directions, and ForeignKey attributes that tie its columns to Customer in
 * the groups Buyer and Seller; Customer has a single Column and nothing else. The facts cover the
 * table name, the mapper list and its defaults, the keys, FilterMappers with its type, direction
 * and first-only filters, the relationship groups and the ordering of mappers by model type name.
 */
using System.Linq;
using PRISAVIA;
using Xunit;

namespace Tests
{
    [Table("ORDERS")]
    public class Order
    {
        [Column("ORDER_ID", ParameterType = PersistenceParameterType.IdentityKey, Direction = DirectionParameter.Output)]
        public int Id { get; set; }

        /// <summary>
        /// Branch is both a plain key and part of the Buyer relation, so it is expected in Keys and
        /// in the Buyer group's ForeignKeys.
        /// </summary>
        [Column("BRANCH", ParameterType = PersistenceParameterType.Key, Direction = DirectionParameter.Input)]
        [ForeignKey(typeof(Customer), "Branch", "Buyer")]
        public int Branch { get; set; }

        [Column("CUSTOMER_ID")]
        [ForeignKey(typeof(Customer), "Id", "Buyer")]
        public int CustomerId { get; set; }

        [Column("SELLER_ID", Direction = DirectionParameter.Input)]
        [ForeignKey(typeof(Customer), "Id", "Seller")]
        public int SellerId { get; set; }

        /// <summary>
        /// Unmapped has no Column attribute and is expected to be absent from Mappers.
        /// </summary>
        public string Unmapped { get; set; }
    }

    public class Customer
    {
        [Column("CUSTOMER_ID")]
        public int Id { get; set; }
    }

    public class PrisaviaTests
    {
        private static string[] Columns(System.Collections.Generic.IList<Mapper> mappers)
        {
            return mappers.Select(m => m.ColumnName).ToArray();
        }

        [Fact]
        public void TableNameComesFromTheClassAttributeOrIsNull()
        {
            Assert.Equal("ORDERS", new ModelMapper(typeof(Order)).TableName);
            Assert.Null(new ModelMapper(typeof(Customer)).TableName);
        }

        [Fact]
        public void MappersListTheAnnotatedPropertiesInOrder()
        {
            var mappers = new ModelMapper(typeof(Order)).Mappers;
            Assert.Equal(new[] { "ORDER_ID", "BRANCH", "CUSTOMER_ID", "SELLER_ID" }, Columns(mappers));
            // CustomerId's Column names no type or direction, so Field and InputOutput are the
            // expected defaults.
            Assert.Equal(("CustomerId", PersistenceParameterType.Field, DirectionParameter.InputOutput), (mappers[2].Property.Name, mappers[2].ParameterType, mappers[2].Direction));
        }

        [Fact]
        public void KeysHoldPlainAndIdentityKeysButNoFields()
        {
            Assert.Equal(new[] { "ORDER_ID", "BRANCH" }, Columns(new ModelMapper(typeof(Order)).Keys));
        }

        [Fact]
        public void FilterMappersByTypeDirectionAndFirstFound()
        {
            var mapper = new ModelMapper(typeof(Order));
            var input = new[] { DirectionParameter.Input };
            // A null filter is expected to impose no condition on that criterion: fields alone
            // give CUSTOMER_ID and SELLER_ID, while Input alone gives BRANCH and SELLER_ID.
            Assert.Equal(new[] { "CUSTOMER_ID", "SELLER_ID" }, Columns(mapper.FilterMappers(new[] { PersistenceParameterType.Field }, null)));
            Assert.Equal(new[] { "BRANCH", "SELLER_ID" }, Columns(mapper.FilterMappers(null, input)));
            Assert.Equal(new[] { "SELLER_ID" }, Columns(mapper.FilterMappers(new[] { PersistenceParameterType.Field }, input)));
            // With the third argument true, only the first match in mapper order is expected, so
            // BRANCH is kept and SELLER_ID is dropped.
            Assert.Equal(new[] { "BRANCH" }, Columns(mapper.FilterMappers(null, input, true)));
        }

        [Fact]
        public void GroupsOfRelationshipJoinKeysByRelatedTypeAndGroupName()
        {
            var groups = new ModelMapper(typeof(Order)).GroupsOfRelationship;
            Assert.Equal(new[] { "Buyer", "Seller" }, groups.Select(g => g.GroupName).ToArray());
            Assert.Equal(typeof(Order), groups[0].ModelType);
            Assert.Equal(typeof(Customer), groups[0].RelatedModelType);
            // ForeignKeys is keyed by this model's property name, and each value is the related
            // model's property name; Branch and CustomerId both fall into Buyer.
            Assert.Equal("Branch", groups[0].ForeignKeys["Branch"]);
            Assert.Equal("Id", groups[0].ForeignKeys["CustomerId"]);
            Assert.Equal("Id", groups[1].ForeignKeys.Single(k => k.Key == "SellerId").Value);
            Assert.Empty(new ModelMapper(typeof(Customer)).GroupsOfRelationship);
        }

        [Fact]
        public void MappersOrderByModelTypeName()
        {
            var order = new ModelMapper(typeof(Order));
            var customer = new ModelMapper(typeof(Customer));
            // Ordering follows the model type name, so Compare(customer, order) is negative
            // because "Customer" sorts before "Order", and order.CompareTo(customer) is positive.
            Assert.True(order.Compare(customer, order) < 0);
            Assert.True(order.CompareTo(customer) > 0);
            Assert.Equal(0, order.CompareTo(new ModelMapper(typeof(Order))));
        }
    }
}
