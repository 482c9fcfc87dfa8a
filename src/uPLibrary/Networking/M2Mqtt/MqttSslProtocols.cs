namespace uPLibrary.Networking.M2Mqtt
{
    
    /// <summary>
    /// Specifies the different versions of the SSL protocols.
    /// </summary>
    public enum MqttSslProtocols
    {
        /// <summary>
        /// No SSL/TLS protocol
        /// </summary>
        None = 0,
        /// <summary>
        /// SSL v3.
        /// </summary>
        SSLv3 = 1, //System.Security.Authentication.SslProtocols.Ssl3
        /// <summary>
        /// TLS v1.0. 
        /// </summary>
        TLSv1_0 = 2, //System.Security.Authentication.SslProtocols.Tls
        /// <summary>
        /// TLS v1.1.
        /// </summary>
        TLSv1_1 = 3,
        /// <summary>
        /// TLS v1.2.
        /// </summary>
        TLSv1_2 = 4
    }
}
