/*
 * Checks smaller components without loading a scene, each built straight into the test world with
 * Obj, Con and Boton. The language theory fills every TextMesh field of Textos before activating
 * it and compares the strings it writes. The movement test sets starting poses, runs half a second
 * of host time, then compares positions and angles with fixed values. The input test captures
 * console output while it clicks and drags, holds a key to drive the wheel, and finally checks the
 * material cache.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;
using static EscenaNivel;

public class VariosTests : Prueba
{
    [Theory]
    [InlineData("ES", "Duelo", "ESTAS SEGURO", "DATOS INCORRECTOS")]
    [InlineData("EN", "Confrontation", "ARE YOU SURE", "INCORRECT DATA")]
    [InlineData("RU", "Конфронтация", "ТЫ УВЕРЕН", "НЕПРАВИЛЬНЫЕ ДАННЫЕ")]
    [InlineData("CH", "對決", "你确定", "不正确的数据")]
    [InlineData("FR", "", "", "DONNÉES INCORRECTES")]
    [InlineData("IN", "", "", "असंगत डेटा")]
    [InlineData("IT", "", "", " DATI NON CORRETTI")]
    [InlineData("PO", "", "", "INCORRECT DATA")]
    public void TextosPorIdioma(string idioma, string titulo, string seguro, string frase57)
    {
        PlayerPrefs.SetString("IDIOMA", idioma);
        PlayerPrefs.SetInt("frase", 2);
        var g = Obj("Textos");
        // Kept inactive while the fields are filled, so that Textos only wakes at SetActive(true)
        // below, once every TextMesh is assigned.
        g.SetActive(false);
        var t = g.AddComponent<Textos>();
        // Reflection gives each public TextMesh field of Textos its own new object, named after
        // the field.
        foreach (var f in typeof(Textos).GetFields())
            if (f.FieldType == typeof(TextMesh)) f.SetValue(t, Con<TextMesh>(f.Name));
        g.SetActive(true);
        // For FR, IN, IT and PO both fields are expected to stay empty.
        Assert.Equal((titulo, seguro), (t.texto.text, t.EstasSeguro.text));
        // PO is expected to get the English line for phrase 57.
        Assert.Equal(frase57, Con<MultiTextos>("TEXTOS").GetText(57));
    }

    // levitacion, RotacionLibre, swipeControl, FluidezaParticulas and RotateExactlyGrid.
    [Fact]
    public void Movimientos()
    {
        var lev = Con<levitacion>("lev");
        lev.transform.position = new Vector3(1, 2, 3);
        var giro = Con<RotacionLibre>("giro");
        var z1 = Con<swipeControl>("z1");
        z1.transform.eulerAngles = new Vector3(0, 0, 130);
        var z2 = Con<swipeControl>("z2");
        z2.transform.eulerAngles = new Vector3(0, 0, 140);
        var flu = Obj("flu");
        var hijo = Obj("hijo", flu);
        flu.transform.position = new Vector3(5, 5, 5);
        flu.transform.rotation = Quaternion.Euler(30, 0, 0);
        hijo.transform.localPosition = Vector3.one;
        flu.AddComponent<FluidezaParticulas>();
        var grid = Con<RotateExactlyGrid>("grid");
        grid.snapValue = 90;
        // Each angle should snap to the nearest multiple of 90: 10 to 0, 130 to 90, 280 to 270.
        grid.transform.localEulerAngles = new Vector3(10, 130, 280);
        grid.Round();
        Host.Run(0.5f);
        // Exact equality: after 0.5 s the height must have risen by exactly 1.5 × sin(1).
        Assert.True(lev.transform.position == new Vector3(1, 2 + 1.5f * Mathf.Sin(1), 3));
        Assert.Equal(334.16, giro.transform.eulerAngles.y, 1);
        // z1 and z2 start 10° apart but snap to different multiples of 90: 130 is 40 from 90, and
        // 140 is 40 from 180.
        Assert.Equal((90, 180), ((int)Math.Round(z1.transform.eulerAngles.z), (int)Math.Round(z2.transform.eulerAngles.z)));
        // The child's local offset (1,1,1) is gone too, since it now sits at the world origin
        // together with its parent.
        Assert.True(hijo.transform.position == Vector3.zero && flu.transform.position == Vector3.zero);
        Assert.True(hijo.transform.eulerAngles == Vector3.zero && flu.transform.eulerAngles == Vector3.zero);
        Assert.True(grid.transform.localEulerAngles == new Vector3(0, 90, 270));
        SinErrores();
    }

    // NuevoGiro, botonPistas, eliminaranim, ExampleWheelController and MaterialFactory.
    [Fact]
    public void EntradasYRegistro()
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -20);
        cam.AddComponent<Camera>().orthographicSize = 10;
        var intro = cam.AddComponent<Animator>();
        cam.AddComponent<NuevoSwipeManager>();
        Con<NuevoGiro>("NuevoGiro");
        Con<eliminaranim>("eliminaranim");
        var boton = Boton("pistas");
        boton.AddComponent<botonPistas>();
        var rueda = Con<Rigidbody>("rueda");
        var w = rueda.gameObject.AddComponent<ExampleWheelController>();
        w.acceleration = 10;
        w.motionVectorRenderer = Con<MeshRenderer>("motion");
        float Motion() => w.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount"));

        var log = new StringWriter();
        var salida = Console.Out;
        // Output is captured only while Silent is false, so the click and drag logs reach the
        // writer.
        Console.SetOut(log);
        Host.Silent = false;
        Clic(boton);
        Host.MouseDown(500, 500);
        Host.Frame();
        // Moving the pointer 100 pixels up between press and release is logged as "arriba".
        Host.MouseMove(500, 600);
        Host.Frame();
        Host.MouseUp();
        Console.SetOut(salida);
        Host.Silent = true;
        Assert.Contains("clickaso", log.ToString());
        Assert.Contains("arriba", log.ToString());
        Assert.False(intro.enabled);

        Host.KeyDown(KeyCode.UpArrow);
        Host.Run(1);
        // With the up key held, the spin grows by the acceleration of 10 each second: −10 after 1
        // s and −30 after 3 s, while the motion amount goes from 0.1 to 0.25.
        Assert.Equal((-10, 0.1), (Math.Round(rueda.angularVelocity.x, 1), Math.Round(Motion(), 2)));
        Host.Run(2);
        Assert.Equal((-30, 0.25f), (Math.Round(rueda.angularVelocity.x, 1), Motion()));
        SinErrores();

        Shader.Register("Hidden/Blur");
        var fabrica = new MaterialFactory();
        var m = fabrica.Get("Hidden/Blur");
        // A second request returns the same cached material.
        Assert.Same(m, fabrica.Get("Hidden/Blur"));
        Assert.Equal("PostFX - Blur", m.name);
        // Asking for a shader that was never registered throws.
        Assert.Throws<ArgumentException>(() => fabrica.Get("Hidden/Nada"));
    }
}
