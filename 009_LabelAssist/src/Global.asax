<%@ Application Language="C#" Inherits="LabelAssist.Global" %>
