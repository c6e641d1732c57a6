/*
 * Gives the ASPX code builder its display name by overriding DisplayName from CodeBuilder.
 */
using System.ComponentModel;
using System.Windows.Forms;




namespace CodeBuilders {
 internal sealed class AspxCodeBuilder : CodeBuilder {


    public override string DisplayName() {
string displayName = "ASPX Code Builder";
return displayName;
    }




}
}
