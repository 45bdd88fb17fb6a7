// Stand-in for DevExpress.Mvvm: service interfaces and the container that view models look services up in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public enum MessageButton { OK, OKCancel, YesNoCancel, YesNo }
    public enum MessageIcon { None, Error, Question, Warning, Information }
    public enum MessageResult { None, OK, Cancel, Yes, No }

    public interface IMessageBoxService
    {
        MessageResult ShowMessage(string messageBoxText, string caption, MessageButton button, MessageIcon icon);
    }

    public interface ISplashScreenService { }

    public interface IDialogService { }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public interface IServiceContainer
    {
        void RegisterService(string key, object service);
        T GetService<T>(string key = null) where T : class;
    }

    /// <summary>
    /// Services are kept by key; a look-up with a key wants that key, a look-up without one takes
    /// the last registered service of the type.
    /// A service not found here is looked for in <see cref="Default"/>.
    /// </summary>
    public class ServiceContainer : IServiceContainer
    {
        public static IServiceContainer Default { get; set; } = new ServiceContainer(null);

        private readonly object _owner;
        private readonly List<KeyValuePair<string, object>> _services = new List<KeyValuePair<string, object>>();

        public ServiceContainer(object owner)
        {
            _owner = owner;
        }

        public void RegisterService(string key, object service)
        {
            if (service == null) throw new ArgumentNullException(nameof(service));
            lock (_services)
            {
                _services.RemoveAll(p => ReferenceEquals(p.Value, service) || (key != null && p.Key == key));
                _services.Add(new KeyValuePair<string, object>(key, service));
            }
        }

        public T GetService<T>(string key = null) where T : class
        {
            T found;
            lock (_services)
                found = _services.Where(p => key == null || p.Key == key).Select(p => p.Value).OfType<T>().LastOrDefault();
            if (found == null && !ReferenceEquals(this, Default))
                found = Default.GetService<T>(key);
            return found;
        }
    }
}
