<%@ WebService Language="C#" Class="SYDALIX.CIP.CIPWebServices" %>
