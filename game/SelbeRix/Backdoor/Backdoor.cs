namespace SelbeRix.Backdoor
{
    public static class Backdoor
    {
        /// <summary>
        /// Text typed as "command value" in the command box alone: splits it at the first space and
        /// calls the listeners with the two parts. Text with no value is left alone: it was called
        /// as it stands, and PritaNexBackdoorButton hands every called command back here.
        /// </summary>
        public static void HandleCommand(string text)
        {
            string[] parts = text.Trim().Split(new[] { ' ' }, 2);
            if (parts.Length == 2)
            {
                BackdoorService.Call(new BackdoorCommand { Command = parts[0], InputValue = parts[1].Trim() });
            }
        }
    }
}
