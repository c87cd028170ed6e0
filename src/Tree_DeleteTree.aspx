<%@ Page Language="C#" AutoEventWireup="true" Inherits="Tree_DeleteTree" %>
