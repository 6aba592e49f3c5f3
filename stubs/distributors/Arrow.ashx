<%@ WebHandler Language="C#" Class="DistributorStandIns.ArrowService" %>
