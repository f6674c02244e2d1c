<%@ Page Language="C#" AutoEventWireup="false" Inherits="LabelAssist._Default" %>
<html><head><title>LabelAssist</title></head><body><a href="LabelAssist.aspx">LabelAssist</a></body></html>
