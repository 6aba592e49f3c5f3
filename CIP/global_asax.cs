namespace ASP { public class global_asax : SYDALIX.CIP.Global { } }
