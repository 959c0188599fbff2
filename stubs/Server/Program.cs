// Stand-in for TalleTra's backend: serves seed.json's data on 127.0.0.1, at the port that the
// TALLETRA_PORT setting names (5080 when unset).
using System;

var app = Server.Backend.Create(int.Parse(Environment.GetEnvironmentVariable("TALLETRA_PORT") ?? "5080"), Server.State.Load(AppContext.BaseDirectory));
app.Run();
