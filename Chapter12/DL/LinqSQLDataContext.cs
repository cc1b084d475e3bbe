/*
 * Extends LINQ to SQL's DataContext by passing a connection string or an IDbConnection through to
 * the base class. Attribute-based mapping is used unless the caller supplies its own mapping
 * source.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Chapter12.DL {
    public class LinqSQLDataContext : DataContext {
        private static MappingSource mappingSource = new AttributeMappingSource();

        public LinqSQLDataContext(string connection)
            : base(connection, mappingSource) {
        }

        public LinqSQLDataContext(global::System.Data.IDbConnection connection)
            : base(connection, mappingSource) {
        }

        /// <summary>
        /// In this overload and the next, the parameter hides the static field, so the caller's
        /// mapping source is the one passed to the base class.
        /// </summary>
        public LinqSQLDataContext(string connection, MappingSource mappingSource)
            : base(connection, mappingSource) {
        }

        public LinqSQLDataContext(global::System.Data.IDbConnection connection, MappingSource mappingSource)
            : base(connection, mappingSource) {
        }
    }
}
