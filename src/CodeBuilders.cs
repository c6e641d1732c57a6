/*
 * Three sealed builders each pair the base SqlBuilder with one dialect. Each constructor passes
 * the base a dialect object (null for SQLite) and then sets a clone of that dialect's preset
 * rebuild options. GetDialect returns a base-class constant, and Clone builds a fresh instance.
 */
namespace CodeBuilders
{
    internal sealed class SqliteSqlBuilder : EvdeFen.Sql.SqlBuilder
    {
        /// <summary>
        /// SQLite gives the base no dialect object, and GetDialect reports the default dialect
        /// constant.
        /// </summary>
        public SqliteSqlBuilder() : base(null)
        {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.SQLite.Clone());
        }
        public override string GetDialect() {
            return DEFAULT_DIALECT;
        }

        public override EvdeFen.Sql.SqlBuilder Clone()
        {
            // The copy is built from the preset, so options changed on this instance afterwards
            // are not carried over.
            return new SqliteSqlBuilder();
        }
    }

    internal sealed class MySqlSqlBuilder : EvdeFen.Sql.SqlBuilder
    {
        public MySqlSqlBuilder() : base(new EvdeFen.Sql.MySQLDialect())
        {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.MySQL.Clone());
        }
        public override string GetDialect() {
            return MYSQL_DIALECT;
        }

        public override EvdeFen.Sql.SqlBuilder Clone()
        {
            return new MySqlSqlBuilder();
        }
    }

    internal sealed class OracleSqlBuilder : EvdeFen.Sql.SqlBuilder
    {
        public OracleSqlBuilder() : base(new EvdeFen.Sql.OracleDialect())
        {
            SetBuildOptions(EvdeFen.Sql.RebuildOptions.Oracle.Clone());
        }
        public override string GetDialect() {
            return ORACLE_DIALECT;
        }

        public override EvdeFen.Sql.SqlBuilder Clone()
        {
            return new OracleSqlBuilder();
        }
    }
}
