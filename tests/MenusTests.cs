using UnityEngine;
using Xunit;

public class MenusTests
{
    [Fact]
    public void Prueba() {
        Engine.Boot("PantallaInicial");
        Juego.Orden("PantallaInicial OnEntrar");
        Assert.Equal("MenuPrincipal", Engine.CurrentScene);
    }
}
