/*
 * A session record with private setters that an outside caller can only fill through the nested
 * fluent builder. Build asks the subclass's CreateEmulatorSession factory for a fresh instance,
 * then copies in whatever SessionId, LaunchTime and ApplicationName stored. The self-referencing T
 * parameter lets each setter return Self(), so a chain on a derived builder keeps that builder's
 * own type and methods.
 */
namespace Mirolor.Common.Core.Client
{
    public class EmulatorSession : IEmulatorSession
    {
        public string SessionId       { get; private set; }
        public long   LaunchTime      { get; private set; }
        public string ApplicationName { get; private set; }

        public abstract class AbstractBuilder<T, R>
            where T : AbstractBuilder<T, R>
            where R : EmulatorSession
        {
            private string _sessionId;
            private long   _launchTime;
            private string _applicationName;
            public abstract R CreateEmulatorSession();

            public abstract T Self();

            public T SessionId(string sessionId)
            {
                _sessionId = sessionId;
                return Self();
            }
            public T LaunchTime(long launchTime)
            {
                _launchTime = launchTime;
                return Self();
            }
            public T ApplicationName(string appName)
            {
                _applicationName = appName;
                return Self();
            }

            /// <summary>
            /// A setter that was never called leaves a null string or a LaunchTime of 0. A setter
            /// called twice keeps only its last value. Every Build call creates a new session, so
            /// one builder can produce several.
            /// </summary>
            public virtual R Build()
            {
                var session = CreateEmulatorSession();
                session.SessionId       = _sessionId;
                session.LaunchTime      = _launchTime;
                session.ApplicationName = _applicationName;

                return session;
            }
        }
        public class Builder : AbstractBuilder<Builder, EmulatorSession>
        {
            public override EmulatorSession CreateEmulatorSession() => new EmulatorSession();
            public override Builder         Self()                  => this;
        }
    }
}
