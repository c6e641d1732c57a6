/*
 * Holds lowercase string keys for authentication and access-control parameters: credentials,
 * authentication method, roles, tokens, script, method, IP address, allow lists, the allow flag
 * and error fields. All fields are static and are read through the class name, so an instance
 * carries no state.
 */
using System.Windows.Forms;




namespace CodeBuilders {
 internal sealed class AuthParameterNames {
public AuthParameterNames() {}


public static string UserKey = "user";
public static string PasswordKey = "password";
public static string AuthMethodKey = "authmethod";
public static string RolesKey = "roles";
public static string AuthTokenKey = "authtoken";
/// <summary>
/// These two keys use an "x-" prefix, unlike the plain key in AuthTokenKey.
/// </summary>
public static string CDataAuthTokenKey = "x-cdata-authtoken";
public static string MelmeTroAuthTokenKey = "x-melmetro-authtoken";
public static string ScriptKey = "script";
public static string MethodKey = "method";
public static string IpAddressKey = "ipaddress";
public static string AuthTokenFromUrlKey = "authtokenfromurl";
public static string AllowedUsersKey = "allowedusers";
public static string AllowedRolesKey = "allowedroles";
public static string AllowedMethodsKey = "allowedmethods";
public static string AllowKey = "allow";
public static string ErrorMessageKey = "errormessage";
public static string ErrorCodeKey = "errorcode";
}
}
