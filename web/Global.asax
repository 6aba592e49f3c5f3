<%@ Application Inherits="SYDALIX.CIP.Global" Language="C#" %>
