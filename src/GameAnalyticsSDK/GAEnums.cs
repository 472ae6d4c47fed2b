namespace GameAnalyticsSDK
{
    /// <summary>
    /// Undefined is 0, so an unset severity is Undefined. The named levels then rise from Debug to
    /// Critical.
    /// </summary>
    public enum GAErrorSeverity
    {
        Undefined,
            /// <summary>
            /// Debug level error severity representation.
            /// </summary>
            Debug,
            /// <summary>
            /// Info level error severity representation.
            /// </summary>
            Info,
            /// <summary>
            /// Warning level error severity representation.
            /// </summary>
            Warning,
            /// <summary>
            /// Error level error severity representation.
            /// </summary>
            Error,
            /// <summary>
            /// Critical level error severity representation.
            /// </summary>
            Critical
    }

    /// <summary>
    /// Progression status.
    /// </summary>
    public enum GAProgressionStatus
    {
        /// <summary>
        /// Undefined is 0, so an unset status is Undefined, not Start.
        /// </summary>
        Undefined,
            /// <summary>
            /// start event
            /// </summary>
            Start,
            /// <summary>
            /// complete event
            /// </summary>
            Complete,
            /// <summary>
            /// fail event
            /// </summary>
            Fail
    }
    /// <summary>
    /// The flow type of the added virtual resource
    /// </summary>
    public enum GAResourceFlowType
    {
        /// <summary>
        /// Source marks a resource gained and Sink a resource spent. Undefined is 0, the unset
        /// value.
        /// </summary>
        Undefined,
            Source,
            Sink
    }

    /// <summary>
    /// Gender
    /// </summary>
    public enum GAGender
    {
        /// <summary>
        /// Undefined is 0, so an unset gender reads as Undefined.
        /// </summary>
        Undefined,
            male,
            female
    }
}
