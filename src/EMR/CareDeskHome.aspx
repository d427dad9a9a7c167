<%@ Page Language="C#" %>
<%@ Import Namespace="System.Web.Configuration" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
<title>Care Desk Home</title>
<script src="../Scripts/jquery-1.10.2.min.js"></script>
<script src="../Scripts/LockScreen.js"></script>
</head>
<body>
<h1>Care Desk Home</h1>
<button id="btnLock" type="button">Lock</button>
<iframe id="CallingLockPage" style="display:none;"></iframe>
<script>initLockScreen('LockPage.aspx?From=CR', '<%= Session["LockSession"] %>', <%= WebConfigurationManager.AppSettings["AutoLockMinutes"] %>);</script>
</body>
</html>
