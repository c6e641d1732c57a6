/*
 * Tests that stream a two-user XML document through writers into a ResultBuilder, then check the
 * rows and the named values those writers produce. The shared helper sets the record path before
 * reading. The flatten writer names each value by its element path, and the aggregate writer keeps
 * the XML of a matched element as a value.
 */
using System.IO;
using System.Xml;
using CodeBuilders;
using Xunit;

public class XmlStreamTests {
  const string Users = "<users><user id='1'><photo><url>a1</url></photo><photo><url>a2</url></photo><tags><tag>x</tag><tag>y</tag></tags></user>"
    + "<user id='2'><photo><url>b1</url></photo><photo><url>b2</url></photo><tags><tag>z</tag></tags></user></users>";

  /// <summary>
  /// Initialize has to run before Read. The count of 2 comes from the two /users/user elements in
  /// Users, one row each.
  /// </summary>
  static void Read(XmlStreamWriter writer, ResultBuilder results) {
    StringCollection<string> items = new StringCollection<string>();
    items.Add("/users/user");
    writer.Initialize(items);
    XmlStreamReader.Read(writer, XmlReader.Create(new StringReader(Users)));
    Assert.Equal(2, results.GetRows().Size());
  }

  [Fact]
  public void FlattenWritesOneRowPerRecord() {
    ResultBuilder results = new ResultBuilder();
    Read(new XmlStreamFlatten(results), results);
    // Row 1 is the second user. Column names come from the path below the record, joined with
    // underscores, so tags/tag becomes tags_tag.
    Assert.Equal("2", results.GetRows().ItemAt(1).GetValue("id"));
    Assert.Equal("z", results.GetRows().ItemAt(1).GetValue("tags_tag"));
    // With no items the document is one record, and an element's own text around its children
    // is no part of their values.
    ResultBuilder whole = new ResultBuilder();
    XmlStreamFlatten writer = new XmlStreamFlatten(whole);
    writer.Initialize(new StringCollection<string>());
    XmlStreamReader.Read(writer, XmlReader.Create(new StringReader("<user id='1'><name>Ann</name><tags>head<tag>x</tag>tail</tags></user>")));
    ResultItem row = whole.GetRows().ItemAt(0);
    // With the root as the record, names start with the root element, and its attribute is keyed
    // with an @.
    Assert.Equal(new[] { "1", "Ann", "x", "" }, new[] { row.GetValue("user@id"), row.GetValue("user_name"), row.GetValue("user_tags_tag"), row.GetValue("user") });
  }

  [Fact]
  public void FlattenPathsNameArrayItemsByIndex() {
    ResultBuilder results = new ResultBuilder();
    XmlStreamFlatten writer = new XmlStreamFlatten(results);
    ParameterCollection paths = new ParameterCollection();
    paths.Set("/users/user/photo[0]/url", "first_photo");
    paths.Set("/users/user/photo[1]/url", "second_photo");
    // Paths are set before reading. The bracket index counts from zero within each user, so the
    // second user's photo[1] gives b2.
    writer.SetFlattenPaths(paths);
    Read(writer, results);
    Assert.Equal("a1", results.GetRows().ItemAt(0).GetValue("first_photo"));
    Assert.Equal("a2", results.GetRows().ItemAt(0).GetValue("second_photo"));
    Assert.Equal("b2", results.GetRows().ItemAt(1).GetValue("second_photo"));
  }

  [Fact]
  public void AggregatePathsKeepTheXmlOfEachRecord() {
    ResultBuilder results = new ResultBuilder();
    XmlStreamAggregate writer = new XmlStreamAggregate(results);
    ParameterCollection paths = new ParameterCollection();
    paths.Set("/users/user/tags", "tags_xml");
    writer.SetFlattenPaths(paths);
    // The same collection serves both settings, so tags is aggregated under the tags_xml name.
    writer.SetAggregatePaths(paths);
    Read(writer, results);
    Assert.Equal("<tags><tag>x</tag><tag>y</tag></tags>", results.GetRows().ItemAt(0).GetValue("tags_xml"));
    Assert.Equal("<tags><tag>z</tag></tags>", results.GetRows().ItemAt(1).GetValue("tags_xml"));
    StringCollection<string> items = new StringCollection<string>();
    items.Add("/users/user");
    // A second read appends to the same ResultBuilder, so rows 2 and 3 come from this pass and row
    // 3 is the second user again.
    writer.Initialize(items);
    XmlStreamReader.Read(writer, XmlReader.Create(new StringReader(Users)));
    Assert.Equal("<tags><tag>z</tag></tags>", results.GetRows().ItemAt(3).GetValue("tags_xml"));
  }
}
