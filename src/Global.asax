<%@ Application Codebehind="Global.asax.cs" Inherits="Fenlebex.MvcApplication" Language="C#" %>
