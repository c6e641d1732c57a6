/*
 * Writes source text for a constructor call, and optionally for a variable declaration that
 * assigns it, through the CodeBuilder base's c member. CreateVariable writes the type, a derived
 * variable name and " = ", then calls WriteConstructorCall and returns the name.
 * WriteConstructorCall writes each argument according to its type and returns the builder, so
 * calls can be chained.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;




namespace CodeBuilders {
 internal sealed class DefaultCodeBuilder : CodeBuilder {


    public override string DisplayName() {
string displayName = "Default Code Builder";
return displayName;
    }


/// <summary>
/// Example: CreateVariable("Foo", null, true) writes "Foo ", the name from Y, then " = new
/// Foo(null, true)", and returns that name.
/// </summary>
public string CreateVariable(string typeName, params object[] args) {
string variableName = this.NewVariableName(StringUtil.ToVariableName(typeName));
base.output.Append(typeName).Append(" ").Append(variableName).Append(" = ");
WriteConstructorCall(typeName, args);
string result = variableName;
return result;
}
public CodeBuilder WriteConstructorCall(string typeName, params object[] args) {
int i;
// Only this and super are written without a leading "new ".
bool cond = typeName.Equals("this") || typeName.Equals("super");
if (!cond) {
            base.output.Append("new ");
}
base.output.Append(typeName).Append("(");
// When args is null or empty, only the parentheses are written, as in "Foo()".
cond = args != null && args.Length > 0;
if (cond) {
                  for (i = 0; i < args.Length; i++) {
                     if (i > 0) {
                        base.output.Append(", ");
                     }
                     object arg = args[i];
                     cond = arg == null;
                     if (cond) {
                        base.output.Append("null");
                     } else {
                        cond = arg is string || arg is RawCode;
                        if (cond) {
                           string text = arg.ToString();
                           // Only these two exact texts go to j; every other string or RawCode
                           // text goes to d.
                           cond = text.Equals("getFileBeingParsed()") || text.Equals("getWorkingDirectory()");
                           if (cond) {
                              WriteCode(arg.ToString());
                           } else {
                              WriteString(arg.ToString());
                           }
                        } else {
                           cond = arg is bool;
                           if (cond) {
                              // bool.ToString gives "True" or "False", and lowering it gives true
                              // or false.
                              WriteCode(arg.ToString().ToLower());
                           } else {
                              cond = arg is ValueLiteral;
                              if (cond) {
                                 WriteCode(((ValueLiteral) arg).SourceForm);
                              } else {
                                 // Any other value, such as a number, is passed to kv as an
                                 // object.
                                 base.output.Append(arg);
                              }
                           }
                        }
                     }
                  }
}
base.output.Append(")");
CodeBuilder result = this;
return result;
}





}
}
