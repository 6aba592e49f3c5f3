<%@ WebHandler Language="C#" Class="DistributorStandIns.FutureService" %>
