/*
 * Checks the text the code builders write (declarations with generated variable names and
 * constructor calls whose arguments are rendered by type), each builder's display name, each SQL
 * builder's dialect, and that cloning an SQL builder gives a separate builder of the same type.
 */
using CodeBuilders;
using EvdeFen.Sql;
using Xunit;

public class DefaultCodeBuilderTests {
  [Fact]
  public void CreateVariableDeclaresANewInstanceAndReturnsItsName() {
    var builder = new DefaultCodeBuilder();
    // The name is the type with a lowercase first letter, and a second variable of the same type
    // gets 2 appended; ToString joins the declarations with no separator.
    Assert.Equal("parser", builder.CreateVariable("Parser", null, true));
    Assert.Equal("parser2", builder.CreateVariable("Parser"));
    Assert.Equal("Parser parser = new Parser(null, true)Parser parser2 = new Parser()", builder.ToString());
  }

  [Fact]
  public void WriteConstructorCallWritesEachKindOfArgument() {
    var builder = new DefaultCodeBuilder();
    builder.WriteConstructorCall("Reader", "a\"b", new RawCode("getWorkingDirectory()"), "getFileBeingParsed()",
      new RawCode("x"), false, new ValueLiteral("3L"), 42);
    Assert.Equal("new Reader(\"a\\\"b\", getWorkingDirectory(), getFileBeingParsed(), \"x\", false, 3L, 42)", builder.ToString());
  }

  [Fact]
  public void ThisAndSuperCallsHaveNoNew() {
    var builder = new DefaultCodeBuilder();
    builder.WriteConstructorCall("super", "s");
    Assert.Equal("super(\"s\")", builder.ToString());
  }

  [Fact]
  public void EachBuilderReportsItsDisplayName() {
    Assert.Equal("Default Code Builder", new DefaultCodeBuilder().DisplayName());
    Assert.Equal("ASPX Code Builder", new AspxCodeBuilder().DisplayName());
    Assert.Equal("JSP Code Builder", new JspCodeBuilder().DisplayName());
  }
}

public class SqlBuilderTests {
  [Fact]
  public void EachBuilderReportsItsDialect() {
    Assert.Equal("SQLite", new SqliteSqlBuilder().GetDialect());
    Assert.Equal("MySQL", new MySqlSqlBuilder().GetDialect());
    Assert.Equal("Oracle", new OracleSqlBuilder().GetDialect());
  }

  [Fact]
  public void CloneGivesAFreshBuilderWithItsOwnCopyOfThePreset() {
    SqlBuilder builder = new MySqlSqlBuilder();
    // Changing the source builder's options reaches neither the clone, which starts again from the
    // MySQL preset, nor the shared preset itself.
    builder.GetBuildOptions().QuoteOpen = "[";
    SqlBuilder clone = builder.Clone();
    Assert.IsType<MySqlSqlBuilder>(clone);
    Assert.NotSame(builder, clone);
    Assert.Equal("`", clone.GetBuildOptions().QuoteOpen);
    Assert.Equal("`", RebuildOptions.MySQL.QuoteOpen);
    Assert.Equal("FETCH FIRST", new OracleSqlBuilder().Clone().GetBuildOptions().LimitSyntax);
  }
}
