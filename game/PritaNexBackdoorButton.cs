/*
 * Debug panel that registers itself as a backdoor listener for its lifetime and passes typed
 * commands to the backdoor service, which calls back into Call to handle them.
 */
using SelbeRix.App;
using SelbeRix.Backdoor;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PritaNexBackdoorButton : MonoBehaviour, IBackdoorListener
{
    public InputField command;
    public InputField inputValue;

    private void Start()
    {
        BackdoorService.AddCommandListener(this);

        // In debug builds, the stored bdcode command is registered and run once at start, after
        // the key is loaded.
        if (BuildSettings.IsDebug)
        {
            string bdcode = DataStorage.GetString(AppService.CATEG_APPPARAMS, "bdcode");
            BackdoorService.LoadKey();
            BackdoorService.AddCommand(bdcode);
            BackdoorService.Call(new BackdoorCommand { Command = bdcode });
        }
    }

    private void OnDestroy()
    {
        BackdoorService.RemoveCommandListener(this);
    }

    public void OnButtonClick()
    {
        // The key is reloaded only when the typed command equals the stored bdcode value.
        if (command.text == DataStorage.GetString(AppService.CATEG_APPPARAMS, "bdcode"))
        {
            BackdoorService.LoadKey();
        }

        BackdoorService.AddCommand(command.text);
        BackdoorService.Call(new BackdoorCommand { Command = command.text, InputValue = inputValue.text });
    }

    public void Call(BackdoorCommand callCommand)
    {
        Backdoor.HandleCommand(callCommand.Command);
    }
}
