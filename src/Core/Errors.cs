/*
 * The component's exceptions.
 */
using System;

namespace CodeBuilders {
  internal class ConnectorException : Exception {
    public ConnectorException(string message) : base(message) {
    }
  }

  /// <summary>An error with the service's or the component's code.</summary>
  internal class ApiErrorException : Exception {
    public readonly string Code;

    public ApiErrorException(string code, string message) : base(message) {
      Code = code;
    }
  }

  /// <summary>A failed HTTP exchange or XML stream step.</summary>
  internal class XmlStreamException : ApiErrorException {
    public XmlStreamException(string code, string message) : base(code, message) {
    }
  }

  internal static class ApiErrorFactory {
    /// <summary>Formats the message with args ({0}, {1}...) and wraps it with the code.</summary>
    public static ApiErrorException Create(string code, string message, params object[] args) {
      return new ApiErrorException(code, args.Length == 0 ? message : string.Format(message, args));
    }
  }
}
