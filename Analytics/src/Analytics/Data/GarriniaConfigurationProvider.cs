namespace Analytics.Data
{
    using RenreNex.PCL.Configuration;
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using System.Xml.Serialization;

    /// <summary>
    /// The Configuration Provider for your Garrinia application. This is used for all Garrinia 
    /// settings and values.
    /// 
    /// Settings for your host application should be placed in 
    /// a valid XML file located 'GarriniaConfiguration.xml' in the root path of your host 
    /// project.
    /// </summary>
    public class GarriniaConfigurationProvider : IUserDataProvider
    {
        /// <summary>
        /// This file name is passed unchanged to the stream downloader, which decides the root path
        /// it is resolved against.
        /// </summary>
        private const string GarriniaConfigXmlLocation = "GarriniaConfiguration.xml";

        private XmlSharedConfigurationModel xmlSharedConfigurationModel;

        private string garriniaApiKey;

        private string garriniaServer;

        private int garriniaFlushInterval;

        private string httpNotificationServiceName;

        private string httpNotificationChannelName;

        private string gcmSenderId;

        private readonly IStreamDownloader storageProvider;

        /// <summary>
        /// The server setting that selects the production endpoint. Any server value
        /// other than the sandbox one is treated as production.
        /// </summary>
        private const string GarriniaProduction = "PROD";

        /// <summary>
        /// The server setting that selects the sandbox endpoint.
        /// </summary>
        private const string GarriniaSandbox = "STAGING";

        /// <summary>
        /// The sandbox server endpoint.
        /// </summary>
        private const string GarriniaSandboxUrl = "https://staging.service.example/api/v2";

        /// <summary>
        /// The production server endpoint.
        /// </summary>
        private const string GarriniaProductionUrl = "https://prod.service.example/api/v2";

        /// <summary>
        /// Constructs a Configuration Provider that reads the configuration file
        /// through the given stream source.
        /// </summary>
        public GarriniaConfigurationProvider(IStreamDownloader storageProvider)
        {
            // No null check is made here. A null downloader only fails when the first setting is
            // loaded.
            this.storageProvider = storageProvider;
        }

        /// <summary>
        /// Retrieves the Garrinia API key.
        /// </summary>
        /// <returns>The Api key read from the configuration file.</returns>
        public async Task<string> GetApiKey()
        {
            // A null cached value counts as not loaded. If the file has no key, each call repeats
            // the lookup on the cached model, but the file is not read again.
            if (this.garriniaApiKey != null)
            {
                return this.garriniaApiKey;
            }

            await this.LoadConfigXml();
            this.garriniaApiKey = this.xmlSharedConfigurationModel.ApiKey;

            return this.garriniaApiKey;
        }

        /// <summary>
        /// Retrieves the Garrinia server-side (API) endpoint.
        /// </summary>
        /// <returns>The sandbox endpoint if the configured server is the sandbox,
        /// or the production value as the default.</returns>
        public async Task<string> GetServerUrl()
        {
            // The server name is normalised once in LoadGarriniaServer; the endpoint is chosen
            // here on every call.
            await this.LoadGarriniaServer();

            if (this.garriniaServer != null
                && this.garriniaServer.Equals(GarriniaSandbox, StringComparison.Ordinal))
            {
                return this.xmlSharedConfigurationModel.GarriniaSandboxUrl ?? GarriniaSandboxUrl;
            }
            
            return this.xmlSharedConfigurationModel.GarriniaProductionUrl ?? GarriniaProductionUrl;
        }

        /// <summary>
        /// Gets the interval, in seconds, between automatic flushes of the collected data.
        /// </summary>
        /// <returns>The flush interval in seconds.</returns>
        public async Task<int> GetFlushIntervalSeconds()
        {
            // Zero marks the interval as not yet read, so a configured value of 0 sends every call
            // back through LoadConfigXml. That call returns early once the model is cached, so the
            // file is read only once.
            if (this.garriniaFlushInterval != 0)
            {
                return this.garriniaFlushInterval;
            }

            await this.LoadConfigXml();
            this.garriniaFlushInterval = this.xmlSharedConfigurationModel.FlushInterval;

            return this.garriniaFlushInterval;
        }

        /// <summary>
        /// Gets the HTTP notification platform server name.
        /// </summary>
        /// <returns>The HTTP notification platform server name.</returns>
        public async Task<string> GetPushServiceName()
        {
            // The same null-means-unloaded rule applies to each string setting below.
            if (this.httpNotificationServiceName != null)
            {
                return this.httpNotificationServiceName;
            }

            await this.LoadConfigXml();
            this.httpNotificationServiceName = this.xmlSharedConfigurationModel.HttpNotificationServiceName;
            
            return this.httpNotificationServiceName;
        }

        /// <summary>
        /// Gets the name of the notifications channel.
        /// </summary>
        /// <returns>The name of the notifications channel.</returns>
        public async Task<string> GetPushChannelName()
        {
            if (this.httpNotificationChannelName != null)
            {
                return this.httpNotificationChannelName;
            }

            await this.LoadConfigXml();
            this.httpNotificationChannelName = this.xmlSharedConfigurationModel.HttpNotificationChannelName;
            
            return this.httpNotificationChannelName;
        }

        /// <summary>
        /// Gets the GCM sender identifier.
        /// </summary>
        /// <returns>The GCM sender identifier.</returns>
        public async Task<string> GetGcmSenderId()
        {
            if (this.gcmSenderId != null)
            {
                return this.gcmSenderId;
            }

            await this.LoadConfigXml();
            this.gcmSenderId = this.xmlSharedConfigurationModel.GcmSenderId;
            
            return this.gcmSenderId;
        }

        /// <summary>
        /// Reads the server setting from the configuration file once; any value other than
        /// the sandbox setting is stored as the production setting.
        /// </summary>
        private async Task LoadGarriniaServer()
        {
            if (this.garriniaServer != null)
            {
                return;
            }

            await this.LoadConfigXml();
            this.garriniaServer = this.xmlSharedConfigurationModel.GarriniaServer;

            // Case-sensitive, ordinal comparison. A missing (null) server value, "staging" or any
            // other text is stored as PROD. After this step the field holds only STAGING or PROD
            // and is never null, so later calls return at the check above.
            if (this.garriniaServer != GarriniaSandbox)
            {
                this.garriniaServer = GarriniaProduction;
            }
        }

        /// <summary>
        /// Loads the configuration XML file and deserializes into a XmlSharedConfigurationModel
        /// Stores it in the configuration provider for future use
        /// </summary>
        private async Task LoadConfigXml()
        {
            // Once deserialization succeeds, the model is kept for the life of this provider.
            // Edits to the file after that point are not picked up.
            if(this.xmlSharedConfigurationModel != null)
            {
                return;
            }

            // If the download or deserialization throws, the model stays null, so the next getter
            // call tries to load the file again.
            try
            {
                // Disposing the reader also disposes the stream returned by the downloader.
                using (var reader = new StreamReader(await storageProvider.DownloadStream(GarriniaConfigXmlLocation)))
                {
                    var xmlSerializer = new XmlSerializer(typeof(XmlSharedConfigurationModel));
                    // The XmlSerializer throws InvalidOperationException for malformed XML. That
                    // exception is not caught here and reaches the caller.
                    this.xmlSharedConfigurationModel = (XmlSharedConfigurationModel)xmlSerializer.Deserialize(reader);
                }
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is rewrapped with a message naming the expected file. The
                // original exception is not attached as the inner exception.
                throw new Exception("No GarriniaConfiguration.xml file was found in your project");
            }
        }
    }
}
