<%@ Application Codebehind="Global.asax.cs" Inherits="evtetia.WebApiApplication" Language="C#" %>
