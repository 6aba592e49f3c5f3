<%@ WebService Language="C#" Class="DistributorStandIns.MouserSearchService" %>
