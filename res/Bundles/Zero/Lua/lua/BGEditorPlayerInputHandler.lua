-- The preview scene's input handlers that BGEditorPlayerInput notifies (keyboard, reset); nothing to do.
BGEditorPlayerInputHandler = {}

function BGEditorPlayerInputHandler.OnKeyboard() end
function BGEditorPlayerInputHandler.Reset() end
