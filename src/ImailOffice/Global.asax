<%@ Application Language="C#" ClassName="Global" Inherits="ASP.global_asax" %>
