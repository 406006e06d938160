using UnityEngine.InputSystem;

/// <summary>
/// The actions of the project's input asset, as Unity generates them: the GamePlay map with Move
/// (a Vector2 value), Jump and Y_1pan (buttons), each bound to one control path.
/// </summary>
public class InputSystem_Actions
{
    public GamePlayActions GamePlay { get; } = new GamePlayActions();

    public void Enable()
    {
        GamePlay.Enable();
    }

    public void Disable()
    {
        GamePlay.Disable();
    }

    public class GamePlayActions
    {
        public InputAction Move { get; } = new InputAction("Move", InputActionType.Value, "<Gamepad>/leftStick");
        public InputAction Jump { get; } = new InputAction("Jump", InputActionType.Button, "<Keyboard>/space");
        public InputAction Y_1pan { get; } = new InputAction("Y_1pan", InputActionType.Button, "<Mouse>/leftButton");

        public void Enable()
        {
            Move.Enable();
            Jump.Enable();
            Y_1pan.Enable();
        }

        public void Disable()
        {
            Move.Disable();
            Jump.Disable();
            Y_1pan.Disable();
        }
    }
}
