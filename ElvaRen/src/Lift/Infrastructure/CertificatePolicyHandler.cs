/*
 * Install is an empty static method, and calling it has no effect.
 */
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Lift.Infrastructure
{
	public class CertificatePolicyHandler
	{
	    public static void Install()
	    {
        }
	}
}
