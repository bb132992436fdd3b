<%@ Application Codebehind="Global.asax.cs" Inherits="MvcTicariOtomasyon.MvcApplication" Language="C#" %>
