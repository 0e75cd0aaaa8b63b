namespace ASP {

    /// <summary>
    /// The application class (Global.asax), which pages reach through ApplicationInstance.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
