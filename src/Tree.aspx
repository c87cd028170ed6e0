<%@ Page Language="C#" AutoEventWireup="true" Inherits="TreeView_Tree_Handler_Tree" %>
