<%@ Application Inherits="Priveren.Web.Client.Global" Language="C#" %>
