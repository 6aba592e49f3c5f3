<%@ WebService Language="C#" Class="DistributorStandIns.PremierFarnellSearchService" %>
