/*
 * Routes named notifications to observers. A lazily created single instance keeps a map from each
 * notification name to the observers that list that name in ListNotificationInterests.
 * Registration adds an observer under each of its names without duplicates. Removal deletes it and
 * drops names that are left with no observers. Sending builds a Notification and calls
 * handleNotification on each observer registered for its name; SendNotificationWithDelay defers
 * this through GameUtils.WaitForSecondsDo.
 */
using System.Collections.Generic;
using SelbeRix.App;
using SelbeRix.Utils;

public class NotificationMgr {
  #region Singleton

  protected readonly static object m_staticSyncRoot = new object();
  protected volatile static NotificationMgr m_instance;
  
  public static NotificationMgr Instance {
    get {
      // Double-checked locking: the outer check skips the lock once the instance exists, and the
      // inner check stops two threads that both saw null from each creating one.
      if (m_instance == null) {
        lock (m_staticSyncRoot) {
          if (m_instance == null) {
            m_instance = new NotificationMgr();
          }
        }
      }
      return m_instance;
    }
  }

  protected readonly object m_syncRoot = new object();

  #endregion

  protected IDictionary<string, IList<INotificationObserver>> m_observerMap =
    new Dictionary<string, IList<INotificationObserver>>();

  #region Observer

  public void RegisterObserver(INotificationObserver observer) {
    lock (m_syncRoot) {
      IList<string> interests = observer.ListNotificationInterests();
      for (int i = 0; i < interests.Count; i++) {
        string interest = interests[i];
        if (!m_observerMap.ContainsKey(interest)) {
          m_observerMap[interest] = new List<INotificationObserver>();
        }
        if (!m_observerMap[interest].Contains(observer)) {
          m_observerMap[interest].Add(observer);
        }
      }
    }
  }

  public void RemoveObserver(INotificationObserver observer) {
    IList<string> interests = observer.ListNotificationInterests();
    // Each name takes the lock on its own, through the overload below.
    for (int i = 0; i < interests.Count; i++) {
      RemoveObserver(interests[i], observer);
    }
  }

  public void RemoveObserver(string notificationName, INotificationObserver observer) {
    lock (m_syncRoot) {
      if (m_observerMap.ContainsKey(notificationName)) {
        IList<INotificationObserver> observers = m_observerMap[notificationName];
        for (int i = 0; i < observers.Count; i++) {
          // Only the first match is removed; RegisterObserver's Contains check keeps an observer
          // from appearing twice under one name.
          if (observers[i].Equals(observer)) {
            observers.RemoveAt(i);
            break;
          }
        }
        if (observers.Count == 0) {
          m_observerMap.Remove(notificationName);
        }
      }
    }
  }

  public void NotifyObservers(Notification notification) {
    IList<INotificationObserver> observers = null;
    lock (m_syncRoot) {
      if (m_observerMap.ContainsKey(notification.Name)) {
        // The list is copied under the lock and handlers run outside it, so a handler can register
        // or remove observers without changing the list being walked.
        observers = new List<INotificationObserver>(m_observerMap[notification.Name]);
      }
    }
    if (observers != null) {
      for (int i = 0; i < observers.Count; i++) {
        observers[i].handleNotification(notification);
      }
    }
  }

  #endregion

  #region Send

  public void SendNotification(string notificationName, object body = null, string tag = "") {
    NotifyObservers(new Notification(notificationName, body, tag));
  }

  public void SendNotificationWithDelay(string notificationName, object body = null, string type = "", float delay = 0) {
    GameUtils.WaitForSecondsDo(delay, () => SendNotification(notificationName, body, type));
  }

  #endregion
}
