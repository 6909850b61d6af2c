// Stand-in for the install-check plug-in: Title only holds one.
public class InstallCheckPlugin
{
}
