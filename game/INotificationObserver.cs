/*
 * Lets an observer handle notifications and list the names it wants.
 */
using System.Collections.Generic;

public interface INotificationObserver {

	void handleNotification(Notification notification);

	IList<string> ListNotificationInterests();
}
