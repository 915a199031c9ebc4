// Stand-in for the Admin.NET host, which loads this plug-in in production and is not to be had
// here: it does only the host's part of registering SignalR and mapping LightingHub.
using Admin.NET.Plugin.VoiceControlLighting.Const;
using Admin.NET.Plugin.VoiceControlLighting.Hubs;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();

var app = builder.Build();
app.MapHub<LightingHub>(ApplicationConst.SignalR.HubPath);
app.Run();
