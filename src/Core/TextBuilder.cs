/*
 * Growable text buffer used by the description builders, the code builders and the request
 * writers. Append returns the buffer itself so that calls can be chained.
 */
using System.Text;

namespace CodeBuilders {
  internal class TextBuilder {
    private readonly StringBuilder text = new StringBuilder();

    public TextBuilder Append(object value) {
      text.Append(value);
      return this;
    }

    public int Length() {
      return text.Length;
    }

    /// <summary>Cuts or pads the buffer to the given length; SetLength(0) empties it.</summary>
    public void SetLength(int length) {
      text.Length = length;
    }

    public override string ToString() {
      return text.ToString();
    }
  }
}
