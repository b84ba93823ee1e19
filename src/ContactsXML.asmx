<%@ WebService Class="Priveren.Web.Client.ContactsXML" Language="C#" %>
