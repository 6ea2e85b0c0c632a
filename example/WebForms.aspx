<%@ Page Language="C#" %>
<%@ Register TagPrefix="sk" Namespace="Shinkansen.UI" Assembly="Shinkansen" %>
<%@ Register TagPrefix="sk" Namespace="Shinkansen.Web.UI.WebControls" Assembly="Shinkansen" %>
<!DOCTYPE html>
<html>
<head>
    <title>Shinkansen on a WebForms page</title>
    <sk:StaticResourceManager runat="server">
        <Includes>
            <sk:JavaScriptInclude Path="~/js/a.js" />
            <sk:JavaScriptInclude Path="js/b.js" />
            <sk:CssInclude Path="~/css/site.css" />
            <sk:CssInclude Path="css/print.css" />
        </Includes>
    </sk:StaticResourceManager>
</head>
<body>
    <h1>WebForms</h1>
</body>
</html>
