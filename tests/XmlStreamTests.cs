using System.IO;
using System.Xml;
using CodeBuilders;
using Xunit;

public class XmlStreamTests {
  [Fact]
  public void FlattenWritesOneRowPerRecord() {
    ResultBuilder results = new ResultBuilder();
    XmlStreamFlatten writer = new XmlStreamFlatten(results);
    StringCollection<string> items = new StringCollection<string>();
    items.Add("/users/user");
    writer.Initialize(items);
    XmlStreamReader.Read(writer, XmlReader.Create(new StringReader("<users><user id='1'><name>Ann</name></user><user id='2'><name>Bo</name></user></users>")));
    Assert.Equal(2, results.GetRows().Size());
    Assert.Equal("Bo", results.GetRows().ItemAt(1).GetValue("name"));
    Assert.Equal("2", results.GetRows().ItemAt(1).GetValue("id"));
  }
}
