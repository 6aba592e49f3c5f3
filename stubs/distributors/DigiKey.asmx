<%@ WebService Language="C#" Class="DistributorStandIns.DigiKeySearchService" %>
