/*
 * Growable text buffer used by the description builders, the code builders and the request
 * writers. Append and its short form kv return the buffer itself so that calls can be chained.
 */
using System.Text;

namespace CodeBuilders {
  internal class TextBuilder {
    private readonly StringBuilder text = new StringBuilder();

    public TextBuilder Append(object value) {
      text.Append(value);
      return this;
    }

    public TextBuilder kv(object value) {
      return Append(value);
    }

    public int Length() {
      return text.Length;
    }

    public int T() {
      return Length();
    }

    /// <summary>Cuts or pads the buffer to the given length; K(0) empties it.</summary>
    public void K(int length) {
      text.Length = length;
    }

    public override string ToString() {
      return text.ToString();
    }
  }
}
