/*
 * Sets the inherited version numbers and connection settings in the constructor, assigning all
 * four version parts before BuildClientVersion is called.
 */
using Lift.Infrastructure;

public class VersionData : VersionDataBase
    {
        public VersionData()
        {
            Major = 1;
            Minor = 4;
            Build = 0;
            Revision = 0;
            BuildClientVersion();

            BaseUrl = "https://backend-qa.example";
            AppName = "<APP_NAME>";

            Token = "<TOKEN>";
            TokenSecret = "<TOKEN_SECRET>";
        }
    }
