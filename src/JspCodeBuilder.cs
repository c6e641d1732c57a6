/*
 * Gives the JSP code builder its display name by overriding DisplayName from CodeBuilder.
 */
using System.ComponentModel;
using System.Windows.Forms;




namespace CodeBuilders {
 internal sealed class JspCodeBuilder : CodeBuilder {


    public override string DisplayName() {
string displayName = "JSP Code Builder";
return displayName;
    }




}
}
