/*
 * Stand-in for the host's SQL library (namespace EvdeFen.Sql): the SQL builder base with its
 * dialects and the rebuild option presets that the dialect-specific builders of src/CodeBuilders.cs
 * start from.
 */
namespace EvdeFen.Sql {
  internal class SqlDialect {
    public readonly string Name;

    public SqlDialect(string name) {
      Name = name;
    }
  }

  internal sealed class MySQLDialect : SqlDialect {
    public MySQLDialect() : base("MySQL") {}
  }

  internal sealed class OracleDialect : SqlDialect {
    public OracleDialect() : base("Oracle") {}
  }

  internal sealed class RebuildOptions {
    public static readonly RebuildOptions SQLite = new RebuildOptions("\"", "\"", "LIMIT");
    public static readonly RebuildOptions MySQL = new RebuildOptions("`", "`", "LIMIT");
    public static readonly RebuildOptions Oracle = new RebuildOptions("\"", "\"", "FETCH FIRST");

    public string QuoteOpen, QuoteClose, LimitSyntax;

    public RebuildOptions(string quoteOpen, string quoteClose, string limitSyntax) {
      QuoteOpen = quoteOpen;
      QuoteClose = quoteClose;
      LimitSyntax = limitSyntax;
    }

    public RebuildOptions Clone() {
      return new RebuildOptions(QuoteOpen, QuoteClose, LimitSyntax);
    }
  }

  internal abstract class SqlBuilder {
    public const string DEFAULT_DIALECT = "SQLite";
    public const string MYSQL_DIALECT = "MySQL";
    public const string ORACLE_DIALECT = "Oracle";

    private RebuildOptions buildOptions;

    protected SqlBuilder(SqlDialect dialect) {}

    public RebuildOptions GetBuildOptions() {
      return buildOptions;
    }

    public void SetBuildOptions(RebuildOptions options) {
      buildOptions = options;
    }

    public abstract string GetDialect();

    public abstract SqlBuilder Clone();
  }
}
