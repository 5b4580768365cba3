// The project's own namespaces that its files name in a using line and nothing else declares.
namespace CustomUnityStuff { }
namespace LTexts { }
